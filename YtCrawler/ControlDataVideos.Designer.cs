namespace YtCrawler
{
    partial class ControlDataVideos
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            if (disposing)
            {
                this.comboBoxItemsAll = null;
                this.comboBoxItemsEqual = null;
                this.comboBoxItemsCrawlType = null;
                this.comboBoxItemsCrawlSchedule = null;
                this.filterQueryParameter = null;
                this.filterQueryCondition = null;
                this.filterQueryValueCrawlType = null;
                this.filterQueryValueCrawlSchedule = null;
            }

            base.Dispose(disposing);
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




        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlDataVideos));
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRead = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelFilter = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxFilter = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelCondition = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxFilterCondition = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelValue = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxFilterValue = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripComboBoxFilterValue = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonAddFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClearFilters = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSnapshots = new System.Windows.Forms.ToolStripButton();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.listViewFilter = new System.Windows.Forms.ListView();
            this.columnHeaderFilter = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderCondition = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainerBottom = new System.Windows.Forms.SplitContainer();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.ColumnId = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnTitle = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnAuthor = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnDuration = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCategory = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnPublished = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnViews = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnComments = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnRating = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCrawlMaster = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCrawlType = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCrawlSlave = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCrawlSchedule = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCrawlString = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCrawlErrors = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCrawlError = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCrawlFirst = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.ColumnCrawlLast = ((System.Windows.Forms.DataGridViewTextBoxColumn)(new System.Windows.Forms.DataGridViewTextBoxColumn()));
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.toolStripTop.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.splitContainerBottom.Panel1.SuspendLayout();
            this.splitContainerBottom.Panel2.SuspendLayout();
            this.splitContainerBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripTop
            // 
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRead,
            this.toolStripButtonCancel,
            this.toolStripSeparator1,
            this.toolStripLabelFilter,
            this.toolStripComboBoxFilter,
            this.toolStripLabelCondition,
            this.toolStripComboBoxFilterCondition,
            this.toolStripLabelValue,
            this.toolStripTextBoxFilterValue,
            this.toolStripComboBoxFilterValue,
            this.toolStripButtonAddFilter,
            this.toolStripButtonDeleteFilter,
            this.toolStripButtonClearFilters,
            this.toolStripSeparator2,
            this.toolStripButtonSnapshots});
            this.toolStripTop.Location = new System.Drawing.Point(0, 0);
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.Size = new System.Drawing.Size(1112, 25);
            this.toolStripTop.TabIndex = 0;
            this.toolStripTop.Text = "toolStrip1";
            // 
            // toolStripButtonRead
            // 
            this.toolStripButtonRead.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRead.Image")));
            this.toolStripButtonRead.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRead.Name = "toolStripButtonRead";
            this.toolStripButtonRead.Size = new System.Drawing.Size(77, 22);
            this.toolStripButtonRead.Text = "Read data";
            this.toolStripButtonRead.Click += new System.EventHandler(this.toolStripButtonRead_Click);
            // 
            // toolStripButtonCancel
            // 
            this.toolStripButtonCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonCancel.Enabled = false;
            this.toolStripButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCancel.Image")));
            this.toolStripButtonCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCancel.Name = "toolStripButtonCancel";
            this.toolStripButtonCancel.Size = new System.Drawing.Size(43, 22);
            this.toolStripButtonCancel.Text = "Cancel";
            this.toolStripButtonCancel.Click += new System.EventHandler(this.toolStripButtonCancel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabelFilter
            // 
            this.toolStripLabelFilter.Name = "toolStripLabelFilter";
            this.toolStripLabelFilter.Size = new System.Drawing.Size(35, 22);
            this.toolStripLabelFilter.Text = "Filter:";
            // 
            // toolStripComboBoxFilter
            // 
            this.toolStripComboBoxFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxFilter.Items.AddRange(new object[] {
            "Author",
            "Category",
            "Duration",
            "Published",
            "Views",
            "Comments",
            "Rating",
            "Crawl Master",
            "Crawl Type",
            "Crawl First Date",
            "Crawl Last Date",
            "Crawl Slave",
            "Crawl Schedule",
            "Crawl String",
            "Crawl Errors",
            "Crawl Error"});
            this.toolStripComboBoxFilter.Name = "toolStripComboBoxFilter";
            this.toolStripComboBoxFilter.Size = new System.Drawing.Size(100, 25);
            this.toolStripComboBoxFilter.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxFilter_SelectedIndexChanged);
            // 
            // toolStripLabelCondition
            // 
            this.toolStripLabelCondition.Name = "toolStripLabelCondition";
            this.toolStripLabelCondition.Size = new System.Drawing.Size(56, 22);
            this.toolStripLabelCondition.Text = "Condition:";
            // 
            // toolStripComboBoxFilterCondition
            // 
            this.toolStripComboBoxFilterCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxFilterCondition.Name = "toolStripComboBoxFilterCondition";
            this.toolStripComboBoxFilterCondition.Size = new System.Drawing.Size(75, 25);
            // 
            // toolStripLabelValue
            // 
            this.toolStripLabelValue.Name = "toolStripLabelValue";
            this.toolStripLabelValue.Size = new System.Drawing.Size(37, 22);
            this.toolStripLabelValue.Text = "Value:";
            // 
            // toolStripTextBoxFilterValue
            // 
            this.toolStripTextBoxFilterValue.Name = "toolStripTextBoxFilterValue";
            this.toolStripTextBoxFilterValue.Size = new System.Drawing.Size(125, 25);
            this.toolStripTextBoxFilterValue.TextChanged += new System.EventHandler(this.toolStripTextBoxFilterValue_TextChanged);
            // 
            // toolStripComboBoxFilterValue
            // 
            this.toolStripComboBoxFilterValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxFilterValue.Name = "toolStripComboBoxFilterValue";
            this.toolStripComboBoxFilterValue.Size = new System.Drawing.Size(125, 25);
            // 
            // toolStripButtonAddFilter
            // 
            this.toolStripButtonAddFilter.Enabled = false;
            this.toolStripButtonAddFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddFilter.Image")));
            this.toolStripButtonAddFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFilter.Name = "toolStripButtonAddFilter";
            this.toolStripButtonAddFilter.Size = new System.Drawing.Size(71, 22);
            this.toolStripButtonAddFilter.Text = "Add filter";
            this.toolStripButtonAddFilter.Click += new System.EventHandler(this.toolStripButtonAddFilter_Click);
            // 
            // toolStripButtonDeleteFilter
            // 
            this.toolStripButtonDeleteFilter.Enabled = false;
            this.toolStripButtonDeleteFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDeleteFilter.Image")));
            this.toolStripButtonDeleteFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteFilter.Name = "toolStripButtonDeleteFilter";
            this.toolStripButtonDeleteFilter.Size = new System.Drawing.Size(83, 22);
            this.toolStripButtonDeleteFilter.Text = "Delete filter";
            this.toolStripButtonDeleteFilter.Click += new System.EventHandler(this.toolStripButtonDeleteFilter_Click);
            // 
            // toolStripButtonClearFilters
            // 
            this.toolStripButtonClearFilters.Enabled = false;
            this.toolStripButtonClearFilters.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonClearFilters.Image")));
            this.toolStripButtonClearFilters.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClearFilters.Name = "toolStripButtonClearFilters";
            this.toolStripButtonClearFilters.Size = new System.Drawing.Size(82, 22);
            this.toolStripButtonClearFilters.Text = "Clear filters";
            this.toolStripButtonClearFilters.Click += new System.EventHandler(this.toolStripButtonClearFilters_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonSnapshots
            // 
            this.toolStripButtonSnapshots.Enabled = false;
            this.toolStripButtonSnapshots.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSnapshots.Image")));
            this.toolStripButtonSnapshots.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSnapshots.Name = "toolStripButtonSnapshots";
            this.toolStripButtonSnapshots.Size = new System.Drawing.Size(101, 22);
            this.toolStripButtonSnapshots.Text = "View snapshots";
            this.toolStripButtonSnapshots.Click += new System.EventHandler(this.toolStripButtonSnapshots_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 25);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.listViewFilter);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.splitContainerBottom);
            this.splitContainer.Size = new System.Drawing.Size(1112, 487);
            this.splitContainer.SplitterDistance = 107;
            this.splitContainer.TabIndex = 1;
            // 
            // listViewFilter
            // 
            this.listViewFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewFilter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFilter,
            this.columnHeaderCondition,
            this.columnHeaderValue});
            this.listViewFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFilter.FullRowSelect = true;
            this.listViewFilter.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewFilter.HideSelection = false;
            this.listViewFilter.LargeImageList = this.imageList;
            this.listViewFilter.Location = new System.Drawing.Point(0, 0);
            this.listViewFilter.MultiSelect = false;
            this.listViewFilter.Name = "listViewFilter";
            this.listViewFilter.Size = new System.Drawing.Size(1112, 107);
            this.listViewFilter.SmallImageList = this.imageList;
            this.listViewFilter.TabIndex = 0;
            this.listViewFilter.UseCompatibleStateImageBehavior = false;
            this.listViewFilter.View = System.Windows.Forms.View.Details;
            this.listViewFilter.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewFilter_ItemSelectionChanged);
            // 
            // columnHeaderFilter
            // 
            this.columnHeaderFilter.Text = "Filter";
            this.columnHeaderFilter.Width = 152;
            // 
            // columnHeaderCondition
            // 
            this.columnHeaderCondition.Text = "Condition";
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 173;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Icon002.png");
            // 
            // splitContainerBottom
            // 
            this.splitContainerBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBottom.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerBottom.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBottom.Name = "splitContainerBottom";
            // 
            // splitContainerBottom.Panel1
            // 
            this.splitContainerBottom.Panel1.Controls.Add(this.dataGridView);
            // 
            // splitContainerBottom.Panel2
            // 
            this.splitContainerBottom.Panel2.Controls.Add(this.propertyGrid);
            this.splitContainerBottom.Size = new System.Drawing.Size(1112, 376);
            this.splitContainerBottom.SplitterDistance = 885;
            this.splitContainerBottom.TabIndex = 1;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnId,
            this.ColumnTitle,
            this.ColumnAuthor,
            this.ColumnDuration,
            this.ColumnCategory,
            this.ColumnPublished,
            this.ColumnViews,
            this.ColumnComments,
            this.ColumnRating,
            this.ColumnCrawlMaster,
            this.ColumnCrawlType,
            this.ColumnCrawlSlave,
            this.ColumnCrawlSchedule,
            this.ColumnCrawlString,
            this.ColumnCrawlErrors,
            this.ColumnCrawlError,
            this.ColumnCrawlFirst,
            this.ColumnCrawlLast});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersWidth = 60;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(885, 376);
            this.dataGridView.TabIndex = 1;
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            // 
            // ColumnId
            // 
            this.ColumnId.HeaderText = "ID";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            // 
            // ColumnTitle
            // 
            this.ColumnTitle.HeaderText = "Title";
            this.ColumnTitle.Name = "ColumnTitle";
            this.ColumnTitle.ReadOnly = true;
            // 
            // ColumnAuthor
            // 
            this.ColumnAuthor.HeaderText = "Author";
            this.ColumnAuthor.Name = "ColumnAuthor";
            this.ColumnAuthor.ReadOnly = true;
            // 
            // ColumnDuration
            // 
            this.ColumnDuration.HeaderText = "Duration";
            this.ColumnDuration.Name = "ColumnDuration";
            this.ColumnDuration.ReadOnly = true;
            // 
            // ColumnCategory
            // 
            this.ColumnCategory.HeaderText = "Category";
            this.ColumnCategory.Name = "ColumnCategory";
            this.ColumnCategory.ReadOnly = true;
            // 
            // ColumnPublished
            // 
            this.ColumnPublished.HeaderText = "Published";
            this.ColumnPublished.Name = "ColumnPublished";
            this.ColumnPublished.ReadOnly = true;
            // 
            // ColumnViews
            // 
            this.ColumnViews.HeaderText = "Views";
            this.ColumnViews.Name = "ColumnViews";
            this.ColumnViews.ReadOnly = true;
            // 
            // ColumnComments
            // 
            this.ColumnComments.HeaderText = "Comments";
            this.ColumnComments.Name = "ColumnComments";
            this.ColumnComments.ReadOnly = true;
            // 
            // ColumnRating
            // 
            this.ColumnRating.HeaderText = "Rating";
            this.ColumnRating.Name = "ColumnRating";
            this.ColumnRating.ReadOnly = true;
            // 
            // ColumnCrawlMaster
            // 
            this.ColumnCrawlMaster.HeaderText = "Crawl Master";
            this.ColumnCrawlMaster.Name = "ColumnCrawlMaster";
            this.ColumnCrawlMaster.ReadOnly = true;
            // 
            // ColumnCrawlType
            // 
            this.ColumnCrawlType.HeaderText = "Crawl Type";
            this.ColumnCrawlType.Name = "ColumnCrawlType";
            this.ColumnCrawlType.ReadOnly = true;
            // 
            // ColumnCrawlSlave
            // 
            this.ColumnCrawlSlave.HeaderText = "Crawl Slave";
            this.ColumnCrawlSlave.Name = "ColumnCrawlSlave";
            this.ColumnCrawlSlave.ReadOnly = true;
            // 
            // ColumnCrawlSchedule
            // 
            this.ColumnCrawlSchedule.HeaderText = "Crawl Schedule";
            this.ColumnCrawlSchedule.Name = "ColumnCrawlSchedule";
            this.ColumnCrawlSchedule.ReadOnly = true;
            // 
            // ColumnCrawlString
            // 
            this.ColumnCrawlString.HeaderText = "Crawl String";
            this.ColumnCrawlString.Name = "ColumnCrawlString";
            this.ColumnCrawlString.ReadOnly = true;
            // 
            // ColumnCrawlErrors
            // 
            this.ColumnCrawlErrors.HeaderText = "Crawl Errors";
            this.ColumnCrawlErrors.Name = "ColumnCrawlErrors";
            this.ColumnCrawlErrors.ReadOnly = true;
            // 
            // ColumnCrawlError
            // 
            this.ColumnCrawlError.HeaderText = "Crawl Error";
            this.ColumnCrawlError.Name = "ColumnCrawlError";
            this.ColumnCrawlError.ReadOnly = true;
            // 
            // ColumnCrawlFirst
            // 
            this.ColumnCrawlFirst.HeaderText = "Crawl First";
            this.ColumnCrawlFirst.Name = "ColumnCrawlFirst";
            this.ColumnCrawlFirst.ReadOnly = true;
            // 
            // ColumnCrawlLast
            // 
            this.ColumnCrawlLast.HeaderText = "Crawl Last";
            this.ColumnCrawlLast.Name = "ColumnCrawlLast";
            this.ColumnCrawlLast.ReadOnly = true;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid.Size = new System.Drawing.Size(223, 376);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // ControlDataVideos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolStripTop);
            this.Name = "ControlDataVideos";
            this.Size = new System.Drawing.Size(1112, 512);
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.splitContainerBottom.Panel1.ResumeLayout(false);
            this.splitContainerBottom.Panel2.ResumeLayout(false);
            this.splitContainerBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripTop;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ListView listViewFilter;
        private System.Windows.Forms.ColumnHeader columnHeaderFilter;
        private System.Windows.Forms.ColumnHeader columnHeaderCondition;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
        private System.Windows.Forms.ToolStripButton toolStripButtonRead;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelFilter;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxFilter;
        private System.Windows.Forms.ToolStripLabel toolStripLabelValue;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxFilterValue;
        private System.Windows.Forms.ToolStripLabel toolStripLabelCondition;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxFilterCondition;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFilter;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFilter;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxFilterValue;
        private object[] comboBoxItemsAll;
        private object[] comboBoxItemsEqual;
        private object[] comboBoxItemsCrawlType;
        private object[] comboBoxItemsCrawlSchedule;
        private string[] filterQueryParameter;
        private string[] filterQueryCondition;
        private ushort[] filterQueryValueCrawlType; 
        private ushort[] filterQueryValueCrawlSchedule; 
        private ControlServer server;
        private CrawlerConfigProperties settings;
        private System.Windows.Forms.SplitContainer splitContainerBottom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonSnapshots;
        private Oracle.DataAccess.Client.OracleCommand query;
        private System.Windows.Forms.ToolStripButton toolStripButtonClearFilters;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAuthor;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDuration;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCategory;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPublished;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnViews;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnComments;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRating;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCrawlMaster;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCrawlType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCrawlSlave;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCrawlSchedule;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCrawlString;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCrawlErrors;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCrawlError;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCrawlFirst;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCrawlLast;
        private System.Windows.Forms.ToolStripButton toolStripButtonCancel;
        private System.ComponentModel.BackgroundWorker backgroundWorker; 
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.PropertyGrid propertyGrid;
    }
}
