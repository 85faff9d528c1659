/*
 * Shows a CrawlerConfigProperties instance in a property grid, with an Apply button above it and a
 * log list below a horizontal splitter. The grid edits the instance directly, so there is no
 * separate commit step. Apply only adds a timestamped log row, enables Clear Log and raises the
 * Apply event. Subscribers then read the edited values through Settings. The constructor builds
 * the controls first and only then attaches the instance to the grid.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace YtCrawler
{
    /// <summary>
    /// Property-grid editor for a CrawlerConfigProperties instance, with a log of Apply clicks
    /// beneath it.
    /// </summary>
    public class ControlCrawlerConfig : UserControl
    {
        #region Other

        #region Events

        /// <summary>
        /// Raised only from the Apply button. Edits made in the grid alone do not raise it.
        /// </summary>
        public event EventHandler Apply;
        /// <summary>
        /// Reads the delegate into a local once, so a handler removed after the null check cannot
        /// cause a null call.
        /// </summary>
        protected void RaiseApply(object sender, EventArgs e)
        {
            EventHandler handler = Apply;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// When disposing, this control's own cleanup runs before the base, with the base call in
        /// finally so it runs even if that cleanup throws. The finalizer path (false) goes straight
        /// to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Dispose_ControlCrawlerConfig(disposing);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void toolStripButtonClearLog_Click(object sender, EventArgs e)
        {
            listViewLog.Items.Clear();
            // Nothing is left to clear. Apply enables the button again.
            toolStripButtonClearLog.Enabled = false;
        }

        /// <summary>
        /// Does not read or check the grid, because the values were already written into properties
        /// as they were edited.
        /// </summary>
        private void toolStripButtonApply_Click(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;

            // Local time, in the current culture's short date and long time formats.
            ListViewItem item = new ListViewItem(now.ToShortDateString() + " " + now.ToLongTimeString());
            // Index 0 in this control's imageList.
            item.ImageIndex = 0;
            item.SubItems.Add("Information");
            item.SubItems.Add("Crawler configuration has been changed.");

            listViewLog.Items.Add(item);

            toolStripButtonClearLog.Enabled = true;

            // Raised after the log entry is added. Handlers get null rather than EventArgs.Empty
            // and read Settings for the values.
            RaiseApply(this, null);
        }

        #endregion
        
        #endregion

        #region Designer

        #region System fields

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.ToolStripButton toolStripButtonApply;
        private SplitContainer splitContainer;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripButton toolStripButtonClearLog;
        private ListView listViewLog;
        private ColumnHeader columnHeaderTime;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderDescription;
        private IContainer components;
        private ImageList imageList;
        /// <summary>
        /// Object shown in propertyGrid and returned by Settings. It is set in the constructor, not
        /// in InitializeComponent.
        /// </summary>
        private CrawlerConfigProperties properties;

        #endregion System fields

        #region System code

        /// <summary>
        /// Disposing components also disposes imageList, which was created with that container.
        /// </summary>
        private void Dispose_ControlCrawlerConfig(bool disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Builds the toolstrip, grid and log with layout suspended. Panel1 gets propertyGrid
        /// before toolStrip, so the strip docks at the top and the grid fills the space below it.
        /// The imageList holds a single image, index 0, which the log rows use. Clear Log starts
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            components = new global::System.ComponentModel.Container();
            ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::YtCrawler.ControlCrawlerConfig));
            
            this.toolStrip = new global::System.Windows.Forms.ToolStrip();
            this.toolStripButtonApply = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonClearLog = new global::System.Windows.Forms.ToolStripButton();
            this.propertyGrid = new global::System.Windows.Forms.PropertyGrid();
            this.splitContainer = new global::System.Windows.Forms.SplitContainer();
            this.listViewLog = new global::System.Windows.Forms.ListView();
            this.columnHeaderTime = (new global::System.Windows.Forms.ColumnHeader());
            this.columnHeaderType = (new global::System.Windows.Forms.ColumnHeader());
            this.columnHeaderDescription = (new global::System.Windows.Forms.ColumnHeader());
            this.imageList = new global::System.Windows.Forms.ImageList(this.components);
            
            this.toolStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            
            // toolStrip
            
            ToolStripItem[] toolStripItems = new ToolStripItem[3];
            toolStripItems[0] = this.toolStripButtonApply;
            toolStripItems[1] = this.toolStripSeparator;
            toolStripItems[2] = this.toolStripButtonClearLog;
            this.toolStrip.Items.AddRange(toolStripItems);
            this.toolStrip.Location = new global::System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new global::System.Drawing.Size(613, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            
            // toolStripButtonApply
            
            this.toolStripButtonApply.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButtonApply.Image")));
            this.toolStripButtonApply.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonApply.Name = "toolStripButtonApply";
            this.toolStripButtonApply.Size = new global::System.Drawing.Size(54, 22);
            this.toolStripButtonApply.Text = "Apply";
            this.toolStripButtonApply.Click += new global::System.EventHandler(this.toolStripButtonApply_Click);
            
            // toolStripSeparator
            
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new global::System.Drawing.Size(6, 25);
            
            // toolStripButtonClearLog
            
            this.toolStripButtonClearLog.Enabled = false;
            this.toolStripButtonClearLog.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButtonClearLog.Image")));
            this.toolStripButtonClearLog.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonClearLog.Name = "toolStripButtonClearLog";
            this.toolStripButtonClearLog.Size = new global::System.Drawing.Size(72, 22);
            this.toolStripButtonClearLog.Text = "Clear Log";
            this.toolStripButtonClearLog.Click += new global::System.EventHandler(this.toolStripButtonClearLog_Click);
            
            // propertyGrid
            
            this.propertyGrid.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new global::System.Drawing.Point(0, 25);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new global::System.Drawing.Size(613, 251);
            this.propertyGrid.TabIndex = 1;

            // splitContainer
            
            this.splitContainer.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new global::System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
            
            // splitContainer.Panel1
            
            this.splitContainer.Panel1.Controls.Add(this.propertyGrid);
            this.splitContainer.Panel1.Controls.Add(this.toolStrip);
            
            // splitContainer.Panel2
            
            this.splitContainer.Panel2.Controls.Add(this.listViewLog);
            this.splitContainer.Size = new global::System.Drawing.Size(613, 454);
            this.splitContainer.SplitterDistance = 276;
            this.splitContainer.TabIndex = 2;
            
            // listViewLog
            
            this.listViewLog.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            ColumnHeader[] columnHeaders = new ColumnHeader[3];
            columnHeaders[0] = this.columnHeaderTime;
            columnHeaders[1] = this.columnHeaderType;
            columnHeaders[2] = this.columnHeaderDescription;
            this.listViewLog.Columns.AddRange(columnHeaders);
            this.listViewLog.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.listViewLog.FullRowSelect = true;
            this.listViewLog.HeaderStyle = global::System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewLog.HideSelection = false;
            this.listViewLog.LargeImageList = this.imageList;
            this.listViewLog.Location = new global::System.Drawing.Point(0, 0);
            this.listViewLog.MultiSelect = false;
            this.listViewLog.Name = "listViewLog";
            this.listViewLog.Size = new global::System.Drawing.Size(613, 174);
            this.listViewLog.SmallImageList = this.imageList;
            this.listViewLog.TabIndex = 2;
            this.listViewLog.UseCompatibleStateImageBehavior = false;
            this.listViewLog.View = global::System.Windows.Forms.View.Details;
            
            // columnHeaderTime
            
            this.columnHeaderTime.Text = "Time";
            this.columnHeaderTime.Width = 142;
            
            // columnHeaderType
            
            this.columnHeaderType.Text = "Type";
            this.columnHeaderType.Width = 73;
            
            // columnHeaderDescription
            
            this.columnHeaderDescription.Text = "Description";
            this.columnHeaderDescription.Width = 364;
            
            // imageList
            
            this.imageList.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Icon038.png");
            
            // ControlCrawlerConfig
            
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "ControlCrawlerConfig";
            this.Size = new global::System.Drawing.Size(613, 454);
            
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion System code

        #endregion

        /// <summary>
        /// If building the controls throws, the half-built control is disposed before the exception
        /// is rethrown.
        /// </summary>
        public ControlCrawlerConfig()
        {
            try
            {
                this.InitializeComponent();

                // Created after InitializeComponent because propertyGrid must exist first. The
                // grid edits this instance in place.
                this.properties = new CrawlerConfigProperties();
                this.propertyGrid.SelectedObject = this.properties;
            }
            catch
            {
                // Calls the base method directly, so the override's Dispose_ControlCrawlerConfig
                // step does not run on this path.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// The same instance the grid edits, so changes show here before Apply is clicked.
        /// </summary>
        public CrawlerConfigProperties Settings
        {
            get
            {
                // Set by the constructor before it returns, so this is not null on a fully built
                // control.
                return this.properties;
            }
        }

    } // ControlCrawlerConfig
} // YtCrawler
