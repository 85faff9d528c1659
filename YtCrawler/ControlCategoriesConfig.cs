/*
 * Keeps a sorted list of category names behind a list view that the user edits with Add and
 * Remove, and logs each Apply click in a second list view below a horizontal splitter. Add and
 * Remove work on the sorted categories list through binary search and then update the view to
 * match, so the list and the view must hold the same names, though in different orders. Apply
 * writes a timestamped log row and raises the Apply event, whose handlers read the live list
 * through Categories. Button enabling comes from the text box and selection events, starting from
 * the disabled states set in InitializeComponent.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace YtCrawler
{
    /// <summary>
    /// List editor for video categories, with a log of Apply clicks beneath it.
    /// </summary>
    public class ControlCategoriesConfig : UserControl
    {
        #region Other

        #region Events

        /// <summary>
        /// Raised only from the Apply button, not by Add or Remove, so handlers see the list as it
        /// stands when the user clicks Apply.
        /// </summary>
        public event EventHandler Apply;
        /// <summary>
        /// Takes one snapshot of the subscribers, so the null check and the call see the same
        /// delegate.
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
        /// With disposing true, this control's own resources are released first, and
        /// base.Dispose(true) runs in finally, so the base cleanup still happens if that step
        /// throws. On the finalizer path (false) only the base runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Dispose_ControlCategoriesConfig(disposing);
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

        private void toolStripTextBoxNew_TextChanged(object sender, EventArgs e)
        {
            // Any non-empty text enables Add, including text that is only spaces.
            toolStripButtonAdd.Enabled = (toolStripTextBoxNew.Text != string.Empty);
        }

        private void listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Also fires when an item is deselected. With MultiSelect off, this leaves Remove
            // enabled only while one item is selected.
            toolStripButtonRemove.Enabled = e.IsSelected;
        }

        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            // Needs categories kept sorted under the default string comparer. A miss returns the
            // complement of the insertion point. For ["a","c"], adding "b" returns ~1 = -2.
            int pos = categories.BinarySearch(toolStripTextBoxNew.Text);
            
            // A hit means an entry that compares equal already exists, so nothing is inserted,
            // though the text box is still cleared below.
            if (pos >= 0)
            {
                MessageBox.Show("Category " + toolStripTextBoxNew.Text + " already exists.", "Add Category",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            else
            {
                // ~(-2) = 1, so "b" goes between "a" and "c" and the list stays sorted.
                categories.Insert(~pos, toolStripTextBoxNew.Text);
                // Appended at the end, so the view shows insertion order while categories stays
                // sorted. Icon 0 is the category image.
                listView.Items.Add(toolStripTextBoxNew.Text, 0);
            }

            // Cleared on both paths. TextChanged then disables Add again.
            toolStripTextBoxNew.Text = string.Empty;
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            // Remove is enabled only while exactly one item is selected, so index 0 exists.
            string selected = listView.SelectedItems[0].Text;

            // Looked up by text, since the view's order does not match the sorted list.
            int pos = categories.BinarySearch(selected);

            if (pos >= 0)
            {
                // RemoveAt on a sorted list keeps the remaining names in order, so later searches
                // stay valid.
                categories.RemoveAt(pos);
                // Removes the same item whose text was looked up, keeping the view and the list in
                // step.
                listView.Items.Remove(listView.SelectedItems[0]);
            }
            else
            {
                // The view holds a name that categories lacks. Both are left unchanged.
                MessageBox.Show("An error occured removing category " + selected + ".", "Remove Category",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
            }
        }

        private void toolStripButtonApply_Click(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            
            ListViewItem item = new ListViewItem(now.ToShortDateString() + " " + now.ToLongTimeString());
            // Index 1, because image 0 is the category icon.
            item.ImageIndex = 1;
            item.SubItems.Add("Information");
            item.SubItems.Add("Video categories configuration has been changed.");
            
            listViewLog.Items.Add(item);

            // Enabled because the log now has at least one row. Clear disables it again.
            toolStripButtonClear.Enabled = true;

            // Handlers get null EventArgs and read Categories for the list.
            RaiseApply(this, null);
        }

        private void toolStripButtonClear_Click(object sender, EventArgs e)
        {
            // Only the log is cleared. The categories list and the category view are left as they
            // are.
            listViewLog.Items.Clear();
            toolStripButtonClear.Enabled = false;
        }

        #endregion
        
        #endregion

        #region Designer

        #region System fields

        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonAdd;
        private ToolStripTextBox toolStripTextBoxNew;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonRemove;
        private ListView listView;
        private ColumnHeader columnHeaderCategory;
        private ImageList imageList;
        private IContainer components;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonApply;
        private SplitContainer splitContainer;
        private ListView listViewLog;
        private ColumnHeader columnHeaderTime;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderDescription;
        private ToolStripButton toolStripButtonClear;
        /// <summary>
        /// Sorted model of the names shown in listView. Add and Remove rely on its order for
        /// BinarySearch. It is created in the constructor after InitializeComponent.
        /// </summary>
        private List<string> categories;

        #endregion System fields

        #region System code

        /// <summary>
        /// Disposing components also disposes imageList, which was created with that container.
        /// </summary>
        private void Dispose_ControlCategoriesConfig(bool disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
            IDisposable disposableCategories = categories as IDisposable;
            if (disposableCategories != null)
            {
                disposableCategories.Dispose();
            }
        }

        /// <summary>
        /// Builds the controls with layout suspended and resumes it at the end. Panel1 gets
        /// listView before toolStrip, and later-added docked controls are laid out first, so the
        /// strip takes the top band and the filled list takes the rest. The one imageList serves
        /// both list views: image 0 is the category icon and image 1 is the log icon. Add, Remove
        /// and Clear start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            components = new global::System.ComponentModel.Container();
            ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::YtCrawler.ControlCategoriesConfig));
            
            this.toolStrip = new global::System.Windows.Forms.ToolStrip();
            this.toolStripButtonApply = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAdd = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripTextBoxNew = new global::System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonRemove = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonClear = new global::System.Windows.Forms.ToolStripButton();
            this.listView = new global::System.Windows.Forms.ListView();
            this.columnHeaderCategory = (new global::System.Windows.Forms.ColumnHeader());
            this.imageList = new global::System.Windows.Forms.ImageList(this.components);
            this.splitContainer = new global::System.Windows.Forms.SplitContainer();
            this.listViewLog = new global::System.Windows.Forms.ListView();
            this.columnHeaderTime = (new global::System.Windows.Forms.ColumnHeader());
            this.columnHeaderType = (new global::System.Windows.Forms.ColumnHeader());
            this.columnHeaderDescription = (new global::System.Windows.Forms.ColumnHeader());

            this.toolStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            
            // toolStrip
            
            ToolStripItem[] toolStripItems = new ToolStripItem[7];
            toolStripItems[0] = this.toolStripButtonApply;
            toolStripItems[1] = this.toolStripSeparator2;
            toolStripItems[2] = this.toolStripButtonAdd;
            toolStripItems[3] = this.toolStripTextBoxNew;
            toolStripItems[4] = this.toolStripButtonRemove;
            toolStripItems[5] = this.toolStripSeparator1;
            toolStripItems[6] = this.toolStripButtonClear;
            this.toolStrip.Items.AddRange(toolStripItems);
            this.toolStrip.Location = new global::System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new global::System.Drawing.Size(603, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            
            // toolStripButtonApply
            
            this.toolStripButtonApply.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButtonApply.Image")));
            this.toolStripButtonApply.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonApply.Name = "toolStripButtonApply";
            this.toolStripButtonApply.Size = new global::System.Drawing.Size(54, 22);
            this.toolStripButtonApply.Text = "Apply";
            this.toolStripButtonApply.Click += new global::System.EventHandler(this.toolStripButtonApply_Click);
            
            // toolStripSeparator2
            
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new global::System.Drawing.Size(6, 25);
            
            // toolStripButtonAdd
            
            this.toolStripButtonAdd.Enabled = false;
            this.toolStripButtonAdd.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButtonAdd.Image")));
            this.toolStripButtonAdd.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new global::System.Drawing.Size(73, 22);
            this.toolStripButtonAdd.Text = "Add new:";
            this.toolStripButtonAdd.Click += new global::System.EventHandler(this.toolStripButtonAdd_Click);
            
            // toolStripTextBoxNew
            
            this.toolStripTextBoxNew.Name = "toolStripTextBoxNew";
            this.toolStripTextBoxNew.Size = new global::System.Drawing.Size(100, 25);
            this.toolStripTextBoxNew.TextChanged += new global::System.EventHandler(this.toolStripTextBoxNew_TextChanged);
            
            // toolStripButtonRemove
            
            this.toolStripButtonRemove.Enabled = false;
            this.toolStripButtonRemove.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButtonRemove.Image")));
            this.toolStripButtonRemove.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new global::System.Drawing.Size(109, 22);
            this.toolStripButtonRemove.Text = "Remove selected";
            this.toolStripButtonRemove.Click += new global::System.EventHandler(this.toolStripButtonRemove_Click);
            
            // toolStripSeparator1
            
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new global::System.Drawing.Size(6, 25);
            
            // toolStripButtonClear
            
            this.toolStripButtonClear.Enabled = false;
            this.toolStripButtonClear.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButtonClear.Image")));
            this.toolStripButtonClear.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonClear.Name = "toolStripButtonClear";
            this.toolStripButtonClear.Size = new global::System.Drawing.Size(69, 22);
            this.toolStripButtonClear.Text = "Clear log";
            this.toolStripButtonClear.Click += new global::System.EventHandler(this.toolStripButtonClear_Click);
            
            // listView
            
            this.listView.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            ColumnHeader[] categoryColumnHeaders = new ColumnHeader[1];
            categoryColumnHeaders[0] = this.columnHeaderCategory;
            this.listView.Columns.AddRange(categoryColumnHeaders);
            this.listView.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = global::System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView.HideSelection = false;
            this.listView.LargeImageList = this.imageList;
            this.listView.Location = new global::System.Drawing.Point(0, 25);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new global::System.Drawing.Size(603, 255);
            this.listView.SmallImageList = this.imageList;
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = global::System.Windows.Forms.View.Details;
            this.listView.ItemSelectionChanged += new global::System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_ItemSelectionChanged);
            
            // columnHeaderCategory
            
            this.columnHeaderCategory.Text = "Category";
            this.columnHeaderCategory.Width = 519;
            
            // imageList
            
            this.imageList.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Icon305.png");
            this.imageList.Images.SetKeyName(1, "Icon038.png");
            
            // splitContainer
            
            this.splitContainer.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new global::System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
            
            // splitContainer.Panel1
            
            this.splitContainer.Panel1.Controls.Add(this.listView);
            this.splitContainer.Panel1.Controls.Add(this.toolStrip);
            
            // splitContainer.Panel2
            
            this.splitContainer.Panel2.Controls.Add(this.listViewLog);
            this.splitContainer.Size = new global::System.Drawing.Size(603, 469);
            this.splitContainer.SplitterDistance = 280;
            this.splitContainer.TabIndex = 2;

            // listViewLog
            
            this.listViewLog.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            ColumnHeader[] logColumnHeaders = new ColumnHeader[3];
            logColumnHeaders[0] = this.columnHeaderTime;
            logColumnHeaders[1] = this.columnHeaderType;
            logColumnHeaders[2] = this.columnHeaderDescription;
            this.listViewLog.Columns.AddRange(logColumnHeaders);
            this.listViewLog.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.listViewLog.FullRowSelect = true;
            this.listViewLog.HeaderStyle = global::System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewLog.HideSelection = false;
            this.listViewLog.LargeImageList = this.imageList;
            this.listViewLog.Location = new global::System.Drawing.Point(0, 0);
            this.listViewLog.MultiSelect = false;
            this.listViewLog.Name = "listViewLog";
            this.listViewLog.Size = new global::System.Drawing.Size(603, 185);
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
            
            // ControlCategoriesConfig
            
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "ControlCategoriesConfig";
            this.Size = new global::System.Drawing.Size(603, 469);
            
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
        public ControlCategoriesConfig()
        {
            try
            {
                this.InitializeComponent();

                this.categories = new List<string>();
            }
            catch
            {
                // Calls the base method directly, so the override and its
                // Dispose_ControlCategoriesConfig step do not run on this path.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// The live list, not a copy. Callers who change it must keep it sorted, or later
        /// BinarySearch calls give wrong positions.
        /// </summary>
        public List<string> Categories
        {
            get
            {
                // Returns the same list that Add and Remove change, so a reference taken earlier
                // sees later edits.
                return this.categories;
            }
        }

    } // ControlCategoriesConfig
} // YtCrawler
