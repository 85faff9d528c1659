/*
 * Shows the snapshot rows of one video from the snapshot table in a read-only grid. Read clears
 * the grid, builds a parameterised query and starts a background worker. The worker reports each
 * row as a DataSnapshotProperties, and ProgressChanged turns it into cells through property
 * descriptors in the order of columnProperties, so cells and grid columns line up. A database
 * error travels the same way and is shown in a message box, and the completion handler disposes
 * the query.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Oracle.DataAccess.Client;

namespace YtCrawler
{
    /// <summary>
    /// Shows the snapshots of one video, ordered by timestamp.
    /// </summary>
    public class ControlDataSnapshot : UserControl
    {
        /// <summary>
        /// The properties shown, one column each, under their display names.
        /// </summary>
        private static readonly string[] columnProperties = { "Timestamp", "Video", "Views", "Comments", "Rating", "Slave", "Errors", "Error", "Retries" };
        /// <summary>
        /// Each name in columnProperties must be a property of DataSnapshotProperties; otherwise
        /// its descriptor is null, and the lookups in the constructor and in ProgressChanged throw.
        /// </summary>
        private static readonly PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(typeof(DataSnapshotProperties));
        private DataGridView dataGridView;
        private BackgroundWorker backgroundWorker;
        private ControlServer server;
        private CrawlerConfigProperties settings;
        /// <summary>
        /// The query of the last Read, kept so that RunWorkerCompleted can dispose it once the
        /// reader is done.
        /// </summary>
        private OracleCommand query;

        /// <summary>
        /// Constructor
        /// </summary>
        public ControlDataSnapshot()
            : base()
        {
            this.dataGridView = new DataGridView();
            this.backgroundWorker = new BackgroundWorker();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();

            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.BorderStyle = BorderStyle.None;
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Column names are "Column" plus the property name, and headers are the display names,
            // both in columnProperties order.
            foreach (string name in columnProperties)
                this.dataGridView.Columns.Add("Column" + name, descriptors[name].DisplayName);

            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);

            this.Controls.Add(this.dataGridView);
            this.Name = "ControlDataSnapshot";
            ((ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        public ControlServer Server
        {
            get { return this.server; }
            set { this.server = value; }
        }

        public CrawlerConfigProperties Settings
        {
            get { return this.settings; }
            set { this.settings = value; }
        }



        /// <summary>
        /// Read the snapshots of a video into the grid
        /// </summary>
        public void Read(string video)
        {
            // A Read that arrives while one is still running is dropped, and the grid keeps the
            // rows of the earlier video.
            if (this.backgroundWorker.IsBusy)
                return;

            this.dataGridView.Rows.Clear();

            // The table name is taken from the settings and joined into the text, while the video
            // id is bound as :video.
            this.query = new OracleCommand("SELECT timestamp, video, views, comments, rating, slave, errors, error, retries FROM " + this.settings.DbTableSnapshot +
                                           " WHERE video = :video ORDER BY timestamp", this.server.Connection);
            this.query.Parameters.Add("video", OracleDbType.Varchar2, video, ParameterDirection.Input);
            this.backgroundWorker.RunWorkerAsync(new DataThreadProperties(this.query));
        }



        /// <summary>
        /// Background task: read the snapshots, each row reported with code 0, an error with code 1
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            DataThreadProperties properties = e.Argument as DataThreadProperties;
            uint row = 0;

            try
            {
                using (OracleDataReader dataReader = properties.Query.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Each row crosses to the UI thread as its own progress report. The
                        // columns are read by position, so the SELECT list must keep the order of
                        // the constructor's arguments.
                        worker.ReportProgress(0, new DataSnapshotUserState(0, row++,
                            new DataSnapshotProperties(dataReader.GetDateTime(0), dataReader.GetString(1), dataReader.GetDecimal(2), dataReader.GetDecimal(3), dataReader.GetDecimal(4),
                                                       dataReader.GetDecimal(5), dataReader.GetDecimal(6), dataReader.GetDecimal(7), dataReader.GetDecimal(8))));
                    }
                }
            }
            catch (Exception exception)
            {
                // Rows already reported stay in the grid when a later row fails, and the error
                // follows them with code 1.
                worker.ReportProgress(0, new DataSnapshotUserState(1, exception.Message));
            }
            finally
            {
                properties.Dispose();
            }
        }



        /// <summary>
        /// Progress changed, show data row or error message
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DataSnapshotUserState userState = e.UserState as DataSnapshotUserState;
            // One cell per entry of columnProperties, in the same order as the grid columns.
            object[] cells = new object[columnProperties.Length];

            switch (userState.Code)
            {
                case 0:
                    for (int i = 0; i < columnProperties.Length; i++)
                        cells[i] = descriptors[columnProperties[i]].GetValue(userState.Properties);
                    this.dataGridView.Rows.Add(cells);
                    break;
                case 1:
                    MessageBox.Show("An error occurred while reading from database: " + userState.Message + ".", "Database error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }



        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (null != this.query)
                this.query.Dispose();
        }
    }
}
