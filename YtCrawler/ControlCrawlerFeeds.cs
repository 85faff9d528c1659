/*
 * Shows ten fixed crawl feeds in a list whose order the user can rearrange, with a timestamped log
 * below it. Init fills the list from the crawler settings and tags each row with a CrawlerFeed.
 * UpdateFeedOrder copies those tags into the shared feeds list after Init, after each move and
 * after each settings change. The Settings setter and the Apply button both add a log row and
 * raise Apply, so listeners can read Feeds once notified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace YtCrawler
{
    /// <summary>
    /// Lists the video feeds in crawl order, keeps Feeds in step with the list, and logs
    /// configuration changes.
    /// </summary>
    public class ControlCrawlerFeeds : UserControl
    {
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonApply;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripButton toolStripButtonUp;
        private ToolStripButton toolStripButtonDown;
        private ListView listView;
        private ImageList imageList;
        private ColumnHeader columnHeaderFeed;
        private IContainer components;
        /// <summary>
        /// Created once in the constructor and never replaced, only cleared and refilled by
        /// UpdateFeedOrder, so the reference Feeds returns stays valid for the control's life.
        /// </summary>
        private List<CrawlerFeed> feeds;
        private ColumnHeader columnHeaderId;
        private ColumnHeader columnHeaderCrawled;
        private SplitContainer splitContainer;
        /// <summary>
        /// Gets one row per settings change or Apply click, newest last, until Clear log empties
        /// it.
        /// </summary>
        private ListView listViewLog;
        private ColumnHeader columnHeaderTime;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderDescription;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonClear;
        /// <summary>
        /// Assigned by Init and by the Settings setter and read by FeedEnabled, so it is null until
        /// one of those has run.
        /// </summary>
        private CrawlerConfigProperties properties;

        // -----------------------------------------------------------------------
        // Property Settings

        public CrawlerConfigProperties Settings
        {
            // Refreshes each feed's enabled state from the new settings, logs the change and
            // raises Apply.
            set
            {
                // Stored before the loop because FeedEnabled reads this field; assigning it
                // afterwards would set every flag from the old settings.
                this.properties = value;

                // Each item's Tag must be a CrawlerFeed, as Init sets it; before Init the list is
                // empty and this loop does nothing.
                foreach (ListViewItem item in listView.Items)
                {
                    // The flag is set on the same CrawlerFeed object that Feeds holds, so
                    // listeners see the new value without the list being rebuilt.
                    CrawlerFeed feed = item.Tag as CrawlerFeed;
                    feed.Enabled = this.FeedEnabled(feed.Index);
                    // For example, a row whose feed index is 3 with CrawlFeedMostPopular false
                    // gets image 1 and the text No.
                    item.ImageIndex = this.FeedEnabled(feed.Index) ? 0 : 1;
                    // Sub-item 0 is the feed name, 1 the ID and 2 the Crawled column.
                    item.SubItems[2].Text = this.FeedEnabled(feed.Index) ? "Yes" : "No";
                }

                // The list order is left as the user arranged it; only the enabled flags change.
                this.UpdateFeedOrder();

                // Now is read once so the date and time parts of the stamp come from the same
                // instant.
                DateTime now = DateTime.Now;
                ListViewItem listViewItem =
                    new ListViewItem(now.ToShortDateString() + " " + now.ToLongTimeString());
                listViewItem.ImageIndex = 2;
                // The log row's three cells match the Time, Type and Description columns of
                // listViewLog.
                listViewItem.SubItems.Add("Information");
                listViewItem.SubItems.Add("Feed configuration has been changed due to changes in crawler settings.");
                this.listViewLog.Items.Add(listViewItem);
                this.toolStripButtonClear.Enabled = true;

                // Raised with null event args, so handlers must not read e.
                if (this.Apply != null)
                    this.Apply(this, null);
            }
        }

        /// <summary>
        /// Holds the feeds in the current display order; it is empty until Init or the Settings
        /// setter runs.
        /// </summary>
        public List<CrawlerFeed> Feeds { get { return this.feeds; } }

        /// <summary>
        /// Raised after a settings change and after an Apply click, in both cases with this control
        /// as sender.
        /// </summary>
        public event EventHandler Apply;
        /// <summary>
        /// Builds the child controls, then the empty list that Feeds returns from the start.
        /// </summary>
        public ControlCrawlerFeeds()
        {
            // Tracks success so the finally block can tell a throw from InitializeComponent apart
            // from a normal return.
            bool initialized = false;
            try
            {
                this.InitializeComponent();
                this.feeds = new List<CrawlerFeed>();
                initialized = true;
            }
            finally
            {
                // If InitializeComponent throws, the partly built control is disposed before the
                // exception propagates.
                if (!initialized)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the image list, and ends in base.Dispose
        /// even if an earlier step throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Child components are released only on an explicit Dispose, not when called with
                // disposing false.
                if (disposing)
                {
                    if (components != null)
                        components.Dispose();

                    IDisposable disposableFeeds = feeds as IDisposable;
                    if (disposableFeeds != null)
                        disposableFeeds.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Lays out a horizontal split: toolbar and feed list in the top panel, log list in the
        /// bottom panel, both lists sharing one image list. Move up, Move down and Clear log start
        /// disabled and are enabled later by selection and logging.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ControlCrawlerFeeds));
            this.toolStrip = new ToolStrip();
            this.toolStripButtonApply = new ToolStripButton();
            this.toolStripSeparator = new ToolStripSeparator();
            this.toolStripButtonUp = new ToolStripButton();
            this.toolStripButtonDown = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonClear = new ToolStripButton();
            this.listView = new ListView();
            this.columnHeaderFeed = new ColumnHeader();
            this.columnHeaderId = new ColumnHeader();
            this.columnHeaderCrawled = new ColumnHeader();
            this.imageList = new ImageList(this.components);
            this.splitContainer = new SplitContainer();
            this.listViewLog = new ListView();
            this.columnHeaderTime = new ColumnHeader();
            this.columnHeaderType = new ColumnHeader();
            this.columnHeaderDescription = new ColumnHeader();
            this.toolStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip
            //
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonApply,
                this.toolStripSeparator,
                this.toolStripButtonUp,
                this.toolStripButtonDown,
                this.toolStripSeparator1,
                this.toolStripButtonClear});
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(588, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            //
            // toolStripButtonApply
            //
            this.toolStripButtonApply.Image = (Image)resources.GetObject("toolStripButtonApply.Image");
            this.toolStripButtonApply.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonApply.Name = "toolStripButtonApply";
            this.toolStripButtonApply.Size = new Size(54, 22);
            this.toolStripButtonApply.Text = "Apply";
            this.toolStripButtonApply.Click += new EventHandler(this.toolStripButtonApply_Click);
            //
            // toolStripSeparator
            //
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new Size(6, 25);
            //
            // toolStripButtonUp
            //
            this.toolStripButtonUp.Enabled = false;
            this.toolStripButtonUp.Image = (Image)resources.GetObject("toolStripButtonUp.Image");
            this.toolStripButtonUp.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            this.toolStripButtonUp.Size = new Size(68, 22);
            this.toolStripButtonUp.Text = "Move up";
            this.toolStripButtonUp.Click += new EventHandler(this.toolStripButtonUp_Click);
            //
            // toolStripButtonDown
            //
            this.toolStripButtonDown.Enabled = false;
            this.toolStripButtonDown.Image = (Image)resources.GetObject("toolStripButtonDown.Image");
            this.toolStripButtonDown.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDown.Name = "toolStripButtonDown";
            this.toolStripButtonDown.Size = new Size(82, 22);
            this.toolStripButtonDown.Text = "Move down";
            this.toolStripButtonDown.Click += new EventHandler(this.toolStripButtonDown_Click);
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
            this.toolStripButtonClear.Size = new Size(69, 22);
            this.toolStripButtonClear.Text = "Clear log";
            this.toolStripButtonClear.Click += new EventHandler(this.toolStripButtonClear_Click);
            //
            // listView
            //
            this.listView.BorderStyle = BorderStyle.None;
            this.listView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeaderFeed,
                this.columnHeaderId,
                this.columnHeaderCrawled});
            this.listView.Dock = DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView.HideSelection = false;
            this.listView.LargeImageList = this.imageList;
            this.listView.Location = new Point(0, 25);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new Size(588, 202);
            this.listView.SmallImageList = this.imageList;
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            this.listView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.listView_ItemSelectionChanged);
            //
            // columnHeaderFeed
            //
            this.columnHeaderFeed.Text = "Video feed";
            this.columnHeaderFeed.Width = 259;
            //
            // columnHeaderId
            //
            this.columnHeaderId.Text = "ID";
            //
            // columnHeaderCrawled
            //
            this.columnHeaderCrawled.Text = "Crawled";
            //
            // imageList
            //
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Icon103.png");
            this.imageList.Images.SetKeyName(1, "Icon106.png");
            this.imageList.Images.SetKeyName(2, "Icon038.png");
            //
            // splitContainer
            //
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.listView);
            this.splitContainer.Panel1.Controls.Add(this.toolStrip);
            this.splitContainer.Panel2.Controls.Add(this.listViewLog);
            this.splitContainer.Size = new Size(588, 411);
            this.splitContainer.SplitterDistance = 227;
            this.splitContainer.TabIndex = 2;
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
            this.listViewLog.LargeImageList = this.imageList;
            this.listViewLog.Location = new Point(0, 0);
            this.listViewLog.MultiSelect = false;
            this.listViewLog.Name = "listViewLog";
            this.listViewLog.Size = new Size(588, 180);
            this.listViewLog.SmallImageList = this.imageList;
            this.listViewLog.TabIndex = 3;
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
            // ControlCrawlerFeeds
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "ControlCrawlerFeeds";
            this.Size = new Size(588, 411);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Appends ten items to whatever the list already holds, each tagged with a CrawlerFeed
        /// whose index matches its ID column.
        /// </summary>
        public void Init(CrawlerConfigProperties properties)
        {
            // Stored first because FeedEnabled and the Settings setter read this field later.
            this.properties = properties;

            ListViewItem item = null;

            // Global feed
            item = this.listView.Items.Add("Global", this.properties.CrawlGlobal ? 0 : 1);
            // Image 0 marks a crawled feed and image 1 one that is not; image 2 is the log's
            // information icon.
            item.SubItems.Add(0.ToString());
            // The Crawled text is sub-item 2, which the Settings setter later rewrites in place.
            item.SubItems.Add(this.properties.CrawlGlobal ? "Yes" : "No");
            // This Tag object is what UpdateFeedOrder copies into Feeds; its numeric argument
            // matches the ID cell added just above.
            item.Tag = new CrawlerFeed(
                0,
                "videos",
                this.properties.CrawlGlobal);

            // Mobile feed
            item = this.listView.Items.Add("Mobile", this.properties.CrawlFeedMobile ? 0 : 1);
            // IDs follow the order rows are added here, so after rows are moved the ID column
            // still shows each feed's fixed index.
            item.SubItems.Add(1.ToString());
            item.SubItems.Add(this.properties.CrawlFeedMobile ? "Yes" : "No");
            item.Tag = new CrawlerFeed(
                1,
                "standardfeeds/watch_on_mobile",
                this.properties.CrawlFeedMobile);

            // Most discussed feed
            item = this.listView.Items.Add("Most discussed", this.properties.CrawlFeedMostDiscussed ? 0 : 1);
            item.SubItems.Add(2.ToString());
            item.SubItems.Add(this.properties.CrawlFeedMostDiscussed ? "Yes" : "No");
            item.Tag = new CrawlerFeed(
                2,
                "standardfeeds/most_discussed",
                this.properties.CrawlFeedMostDiscussed);

            // Most popular feed
            item = this.listView.Items.Add("Most popular", this.properties.CrawlFeedMostPopular ? 0 : 1);
            item.SubItems.Add(3.ToString());
            item.SubItems.Add(this.properties.CrawlFeedMostPopular ? "Yes" : "No");
            item.Tag = new CrawlerFeed(
                3,
                "standardfeeds/most_popular",
                this.properties.CrawlFeedMostPopular);

            // Most recent feed
            item = this.listView.Items.Add("Most recent", this.properties.CrawlFeedMostRecent ? 0 : 1);
            item.SubItems.Add(4.ToString());
            item.SubItems.Add(this.properties.CrawlFeedMostRecent ? "Yes" : "No");
            item.Tag = new CrawlerFeed(
                4,
                "standardfeeds/most_recent",
                this.properties.CrawlFeedMostRecent);

            // Most responded feed
            item = this.listView.Items.Add("Most responded", this.properties.CrawlFeedMostResponded ? 0 : 1);
            item.SubItems.Add(5.ToString());
            item.SubItems.Add(this.properties.CrawlFeedMostResponded ? "Yes" : "No");
            item.Tag = new CrawlerFeed(
                5,
                "standardfeeds/most_responded",
                this.properties.CrawlFeedMostResponded);

            // Most viewed feed
            item = this.listView.Items.Add("Most viewed", this.properties.CrawlFeedMostViewed ? 0 : 1);
            item.SubItems.Add(6.ToString());
            item.SubItems.Add(this.properties.CrawlFeedMostViewed ? "Yes" : "No");
            item.Tag = new CrawlerFeed(
                6,
                "standardfeeds/most_viewed",
                this.properties.CrawlFeedMostViewed);

            // Recently featured feed
            item = this.listView.Items.Add("Recently featured", this.properties.CrawlFeedRecentlyFeatured ? 0 : 1);
            item.SubItems.Add(7.ToString());
            item.SubItems.Add(this.properties.CrawlFeedRecentlyFeatured ? "Yes" : "No");
            item.Tag = new CrawlerFeed(
                7,
                "standardfeeds/recently_featured",
                this.properties.CrawlFeedRecentlyFeatured);

            // Top favorites feed
            item = this.listView.Items.Add("Top favorites", this.properties.CrawlFeedTopFavorites ? 0 : 1);
            item.SubItems.Add(8.ToString());
            item.SubItems.Add(this.properties.CrawlFeedTopFavorites ? "Yes" : "No");
            item.Tag = new CrawlerFeed(
                8,
                "standardfeeds/top_favorites",
                this.properties.CrawlFeedTopFavorites);

            // Top rated feed
            item = this.listView.Items.Add("Top rated", this.properties.CrawlFeedTopRated ? 0 : 1);
            item.SubItems.Add(9.ToString());
            item.SubItems.Add(this.properties.CrawlFeedTopRated ? "Yes" : "No");
            // Top rated is added last, so right after Init it is the bottom row and selecting it
            // enables only Move up.
            item.Tag = new CrawlerFeed(
                9,
                "standardfeeds/top_rated",
                this.properties.CrawlFeedTopRated);

            // Builds the initial Feeds list in display order.
            this.UpdateFeedOrder();
        }

        /// <summary>
        /// Deselect events also arrive here, so both buttons are disabled unless an item is being
        /// selected.
        /// </summary>
        private void listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // For example, with ten rows, selecting row 0 enables only Move down, row 9 only Move
            // up, and row 4 both.
            if (e.IsSelected)
            {
                // The first item cannot move up and the last cannot move down.
                this.toolStripButtonUp.Enabled = e.ItemIndex > 0;
                this.toolStripButtonDown.Enabled =
                    e.ItemIndex < (this.listView.Items.Count - 1);
            }
            else
            {
                this.toolStripButtonUp.Enabled = false;
                this.toolStripButtonDown.Enabled = false;
            }
        }

        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            // MultiSelect is off and the buttons are enabled only while an item is selected, so
            // index 0 is the sole selection.
            ListViewItem listViewItem = this.listView.SelectedItems[0];
            // The index is read before the removal below, since removing the item changes which
            // rows are selected.
            int index = this.listView.SelectedIndices[0];
            // The top row cannot move higher, so both buttons are just disabled and the order is
            // left unchanged.
            if (0 == index)
            {
                this.toolStripButtonUp.Enabled = false;
                this.toolStripButtonDown.Enabled = false;
            }
            else
            {
                this.listView.Items.Remove(listViewItem);
                // Removal shifts later items up one slot, so inserting at index - 1 puts the item
                // ahead of its former predecessor; for example, an item at 3 ends up at 2.
                this.listView.Items.Insert(index - 1, listViewItem);
                // Keeps Feeds in the new display order at once, without waiting for Apply.
                this.UpdateFeedOrder();
            }
        }

        /// <summary>
        /// Mirrors the Move up handler, moving the selected row one place later.
        /// </summary>
        private void toolStripButtonDown_Click(object sender, EventArgs e)
        {
            ListViewItem listViewItem = this.listView.SelectedItems[0];
            int index = this.listView.SelectedIndices[0];
            // The bottom row cannot move lower, so both buttons are disabled and the order is left
            // unchanged.
            if (this.listView.Items.Count - 1 == index)
            {
                this.toolStripButtonUp.Enabled = false;
                this.toolStripButtonDown.Enabled = false;
            }
            else
            {
                this.listView.Items.Remove(listViewItem);
                // After the removal the list is one shorter, so index + 1 lands just past the
                // former successor; for example, an item at 3 of 10 is re-inserted at 4 of the
                // remaining 9.
                this.listView.Items.Insert(index + 1, listViewItem);
                // Keeps Feeds in the new display order at once, as the Move up handler does.
                this.UpdateFeedOrder();
            }
        }

        /// <summary>
        /// Maps the fixed feed indices 0 to 9 set in Init to their settings flags; the cases must
        /// stay in step with the IDs given there.
        /// </summary>
        private bool FeedEnabled(uint index)
        {
            // The parameter is unsigned, so only values of 10 or more reach the default case.
            switch (index)
            {
                case 0:
                    return this.properties.CrawlGlobal;
                case 1:
                    return this.properties.CrawlFeedMobile;
                case 2:
                    return this.properties.CrawlFeedMostDiscussed;
                case 3:
                    return this.properties.CrawlFeedMostPopular;
                case 4:
                    return this.properties.CrawlFeedMostRecent;
                case 5:
                    return this.properties.CrawlFeedMostResponded;
                case 6:
                    return this.properties.CrawlFeedMostViewed;
                case 7:
                    return this.properties.CrawlFeedRecentlyFeatured;
                case 8:
                    return this.properties.CrawlFeedTopFavorites;
                case 9:
                    return this.properties.CrawlFeedTopRated;
                // Any index outside 0 to 9 counts as not crawled.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Rebuilds Feeds from the rows' Tags in their current visual order. The Settings setter
        /// and both move handlers call it after changing the list, and Init calls it once at the
        /// end.
        /// </summary>
        private void UpdateFeedOrder()
        {
            // The same list instance is cleared and refilled, so anyone holding the Feeds
            // reference sees the new order at once, even before Apply is clicked.
            this.feeds.Clear();
            // Items enumerates in display order, so feeds[0] is the top row and the last entry the
            // bottom row.
            foreach (ListViewItem item in this.listView.Items)
            {
                CrawlerFeed feed = item.Tag as CrawlerFeed;
                this.feeds.Add(feed);
            }
        }

        /// <summary>
        /// Only logs and notifies listeners; the order in Feeds was already updated by each move.
        /// </summary>
        private void toolStripButtonApply_Click(object sender, EventArgs e)
        {
            // write a message to log
            DateTime now = DateTime.Now;
            // Same stamp as the settings log entry: short date, a space, then long time, both in
            // the current culture.
            ListViewItem listViewItem = new ListViewItem(now.ToShortDateString() + " " + now.ToLongTimeString());
            listViewItem.ImageIndex = 2;
            listViewItem.SubItems.Add("Information");
            listViewItem.SubItems.Add("Feed configuration has been changed.");
            this.listViewLog.Items.Add(listViewItem);
            // The log now has an entry, so clearing it becomes possible.
            this.toolStripButtonClear.Enabled = true;

            // The event args are null here too, as in the Settings setter.
            if (this.Apply != null)
                this.Apply(this, null);
        }

        /// <summary>
        /// Empties the log, so the button is disabled until a new entry is added.
        /// </summary>
        private void toolStripButtonClear_Click(object sender, EventArgs e)
        {
            this.listViewLog.Items.Clear();
            this.toolStripButtonClear.Enabled = false;
        }
    }
}
