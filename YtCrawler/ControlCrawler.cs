/*
 * Runs a crawler supplied by a derived page in rounds on a BackgroundWorker and logs what it
 * reports into a list view. Start locks the server and starts the worker. The worker calls Crawl,
 * waits Period while polling for cancellation, and repeats until Stop sets the cancellation flag.
 * Reports reach the UI thread through ProgressChanged, which logs an exception itself as an error
 * and hands every other report to the derived LogState. RunWorkerCompleted unlocks the server and
 * resets the buttons, with Start enabled only if the connection is still open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace YtCrawler
{
    /// <summary>
    /// Page that runs a crawler in rounds, a new round a period after the last one ended, until it
    /// is stopped, and logs what the crawler reports. The server stays locked while a crawl runs.
    /// The crawler master and crawler slave pages derive from it.
    /// </summary>
    public abstract class ControlCrawler : UserControl
    {
        #region Private Declarations
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonStart;
        private ToolStripButton toolStripButtonStop;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonClear;
        private ListView listViewLog;
        private ColumnHeader columnHeaderTime;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderDescription;
        private ImageList imageList;
        private BackgroundWorker backgroundWorker;
        private IContainer components;
        private ControlServer server;
        private CrawlerConfigProperties settings;
        /// <summary>
        /// Names of the report types, which also index the images: 0 information, 1 warning,
        /// 2 error, 3 crawling report.
        /// </summary>
        private static readonly String[] types = { "Information", "Warning", "Error", "Crawling" };
        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructor, with the titles of the log columns that the derived page adds.
        /// </summary>
        protected ControlCrawler(params String[] countColumns)
        {
            // If building the controls or adding a column throws, the partly built control is
            // disposed before the exception is rethrown.
            try
            {
                InitializeComponent();

                // The count columns follow Time, Type and Description, each 70 pixels wide.
                // LogState must pass its counts to Log in the same order, one per title.
                foreach (String column in countColumns)
                    this.listViewLog.Columns.Add(column, 70);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    // components holds the image list, which is not a child control, so
                    // base.Dispose would not release it.
                    if (components != null)
                        components.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ControlCrawler));
            this.toolStrip = new ToolStrip();
            this.toolStripButtonStart = new ToolStripButton();
            this.toolStripButtonStop = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonClear = new ToolStripButton();
            this.listViewLog = new ListView();
            this.columnHeaderTime = new ColumnHeader();
            this.columnHeaderType = new ColumnHeader();
            this.columnHeaderDescription = new ColumnHeader();
            this.imageList = new ImageList(this.components);
            this.backgroundWorker = new BackgroundWorker();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip
            //
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonStart,
                this.toolStripButtonStop,
                this.toolStripSeparator1,
                this.toolStripButtonClear});
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(584, 25);
            this.toolStrip.TabIndex = 0;
            //
            // toolStripButtonStart
            //
            this.toolStripButtonStart.Enabled = false;
            this.toolStripButtonStart.Image = (Image)resources.GetObject("toolStripButtonStart.Image");
            this.toolStripButtonStart.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonStart.Name = "toolStripButtonStart";
            this.toolStripButtonStart.Text = "Start";
            this.toolStripButtonStart.Click += new EventHandler(this.toolStripButtonStart_Click);
            //
            // toolStripButtonStop
            //
            this.toolStripButtonStop.Enabled = false;
            this.toolStripButtonStop.Image = (Image)resources.GetObject("toolStripButtonStop.Image");
            this.toolStripButtonStop.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Text = "Stop";
            this.toolStripButtonStop.Click += new EventHandler(this.toolStripButtonStop_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            //
            // toolStripButtonClear
            //
            this.toolStripButtonClear.Enabled = false;
            this.toolStripButtonClear.Image = (Image)resources.GetObject("toolStripButtonClear.Image");
            this.toolStripButtonClear.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonClear.Name = "toolStripButtonClear";
            this.toolStripButtonClear.Text = "Clear log";
            this.toolStripButtonClear.Click += new EventHandler(this.toolStripButtonClear_Click);
            //
            // listViewLog
            //
            this.listViewLog.BorderStyle = BorderStyle.None;
            this.listViewLog.Columns.AddRange(new ColumnHeader[] {
                this.columnHeaderTime,
                this.columnHeaderType,
                this.columnHeaderDescription});
            this.listViewLog.Dock = DockStyle.Fill;
            this.listViewLog.FullRowSelect = true;
            this.listViewLog.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewLog.HideSelection = false;
            this.listViewLog.Location = new Point(0, 25);
            this.listViewLog.MultiSelect = false;
            this.listViewLog.Name = "listViewLog";
            this.listViewLog.Size = new Size(584, 400);
            this.listViewLog.SmallImageList = this.imageList;
            this.listViewLog.TabIndex = 1;
            this.listViewLog.UseCompatibleStateImageBehavior = false;
            this.listViewLog.View = View.Details;
            //
            // columnHeaderTime
            //
            this.columnHeaderTime.Text = "Time";
            this.columnHeaderTime.Width = 142;
            //
            // columnHeaderType
            //
            this.columnHeaderType.Text = "Type";
            this.columnHeaderType.Width = 73;
            //
            // columnHeaderDescription
            //
            this.columnHeaderDescription.Text = "Description";
            this.columnHeaderDescription.Width = 364;
            //
            // imageList
            //
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Icon038.png");
            this.imageList.Images.SetKeyName(1, "Icon025.png");
            this.imageList.Images.SetKeyName(2, "Icon017.png");
            this.imageList.Images.SetKeyName(3, "Icon103.png");
            //
            // backgroundWorker
            //
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            //
            // ControlCrawler
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.listViewLog);
            this.Controls.Add(this.toolStrip);
            this.Name = "ControlCrawler";
            this.Size = new Size(584, 425);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The server whose connection the crawler uses. Start is on only while it is connected.
        /// </summary>
        public ControlServer Server
        {
            get { return server; }
            set
            {
                server = value;
                server.Connected += new EventHandler(this.server_Connected);
                server.Disconnected += new EventHandler(this.server_Disconnected);
                toolStripButtonStart.Enabled = (ConnectionState.Open == server.Connection.State);
            }
        }

        public CrawlerConfigProperties Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        #region Protected Methods

        /// <summary>
        /// Runs one round of the crawler, which reports through worker.
        /// </summary>
        protected abstract void Crawl(BackgroundWorker worker);

        /// <summary>
        /// The wait between the end of a round and the start of the next.
        /// </summary>
        protected abstract TimeSpan Period { get; }

        /// <summary>
        /// Writes a report of the crawler into the log.
        /// </summary>
        protected abstract void LogState(Object userState);

        /// <summary>
        /// Write into the log: time, type, description and the counts.
        /// </summary>
        protected void Log(Byte type, String description, params Object[] counts)
        {
            DateTime dt = DateTime.Now;
            ListViewItem item = new ListViewItem(dt.ToShortDateString() + " " + dt.ToLongTimeString());

            // type indexes both the image list and types, so it must be 0 to 3. Each count is
            // shown through ToString, so a null count throws.
            item.ImageIndex = type;
            item.SubItems.Add(types[type]);
            item.SubItems.Add(description);
            foreach (Object count in counts)
                item.SubItems.Add(count.ToString());
            this.listViewLog.Items.Add(item);

            this.toolStripButtonClear.Enabled = true;
        }
        #endregion

        #region Private Methods

        private void server_Connected(object sender, EventArgs e)
        {
            // A reconnect while a crawl is still running does not re-enable Start, because the
            // worker cannot be started twice.
            toolStripButtonStart.Enabled = !backgroundWorker.IsBusy;
        }

        private void server_Disconnected(object sender, EventArgs e)
        {
            toolStripButtonStart.Enabled = false;
        }

        private void toolStripButtonStart_Click(object sender, EventArgs e)
        {
            // The lock taken here is released only in RunWorkerCompleted, so it holds for the
            // whole run, all rounds and waits included.
            server.Lock(this);
            toolStripButtonStart.Enabled = false;
            toolStripButtonStop.Enabled = true;
            Log(0, "Crawler started.");

            backgroundWorker.RunWorkerAsync();
        }

        private void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            toolStripButtonStop.Enabled = false;
            // CancelAsync only sets CancellationPending. A round in progress runs until Crawl
            // checks the flag or returns; during a wait, the loop sees the flag within about 100
            // ms.
            backgroundWorker.CancelAsync();
        }

        private void toolStripButtonClear_Click(object sender, EventArgs e)
        {
            this.listViewLog.Items.Clear();
            this.toolStripButtonClear.Enabled = false;
        }

        /// <summary>
        /// Rounds until Stop. An exception that ends a round is reported, and the rounds go on.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            while (!worker.CancellationPending)
            {
                try
                {
                    // Crawl runs on the worker thread, so it may reach the UI only through
                    // worker.ReportProgress.
                    Crawl(worker);
                }
                catch (Exception exception)
                {
                    // The exception object itself is reported, which lets ProgressChanged tell it
                    // apart from the crawler's own state objects.
                    worker.ReportProgress(0, exception);
                }

                // Period is read again after each round and counts from the round's end. With a
                // ten minute period and a round ending at 12:00:00, the next round starts at about
                // 12:10:00, however long the round took.
                DateTime next = DateTime.Now + Period;
                while (!worker.CancellationPending && DateTime.Now < next)
                    Thread.Sleep(100);
            }
            // The loop ends only on cancellation, so the run is always marked cancelled.
            e.Cancel = true;
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Exception exception = e.UserState as Exception;
            if (null != exception)
                Log(2, exception.Message);
            else
                LogState(e.UserState);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            server.Unlock(this);
            toolStripButtonStop.Enabled = false;
            // Start comes back only if the connection is still open; a disconnect during the run
            // has already turned it off.
            toolStripButtonStart.Enabled = (ConnectionState.Open == server.Connection.State);
            Log(0, "Crawler stopped.");
        }
        #endregion
    }
}
