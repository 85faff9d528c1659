/*
 * Builds the main window: a column of menu buttons on the left and a content panel that shows one
 * page at a time. The constructor creates every page once and gives the data and crawler pages the
 * server page and the configuration page's settings object. It also wires the Apply events so the
 * crawler master receives copies of the feed and category lists. Each menu entry is a SideMenuItem
 * whose Tag holds its page; its button forwards clicks to the item, whose handler shows the page.
 * The snapshot page has no menu entry and is shown only when the videos page raises ViewSnapshot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FenvoDor;

namespace YtCrawler
{
    /// <summary>
    /// Main window: a side menu of SideMenuItems on the left, and on the right a ContentPanel that
    /// holds the page chosen, under its name.
    /// </summary>
    public class FormMain : Form
    {
        #region Private Declarations
        private Panel panelMenu;
        private ContentPanel contentPanel;
        private ControlServer controlServer;
        private ControlCrawlerConfig controlCrawlerConfig;
        private ControlCategoriesConfig controlCategoriesConfig;
        private ControlCrawlerFeeds controlCrawlerFeeds;
        private ControlCrawlerMaster controlCrawlerMaster;
        private ControlCrawlerSlave controlCrawlerSlave;
        private ControlCrawlStatistics controlCrawlStatistics;
        private ControlDataVideos controlDataVideos;
        private ControlDataSnapshot controlDataSnapshot;
        #endregion

        /// <summary>
        /// Constructor: creates the pages and joins them.
        /// </summary>
        public FormMain()
        {
            this.panelMenu = new Panel();
            this.panelMenu.Dock = DockStyle.Left;
            this.panelMenu.Width = 160;
            this.contentPanel = new ContentPanel();
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Message = "Choose a page from the menu on the left.";
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.panelMenu);
            this.ClientSize = new Size(1240, 700);
            this.Text = "YouTube Crawler";

            this.controlServer = new ControlServer();
            this.controlCrawlerConfig = new ControlCrawlerConfig();
            this.controlCategoriesConfig = new ControlCategoriesConfig();
            this.controlCrawlerFeeds = new ControlCrawlerFeeds();
            this.controlCrawlerMaster = new ControlCrawlerMaster();
            this.controlCrawlerSlave = new ControlCrawlerSlave();
            this.controlCrawlStatistics = new ControlCrawlStatistics();
            this.controlDataVideos = new ControlDataVideos();
            this.controlDataSnapshot = new ControlDataSnapshot();

            // The pages below receive this one settings object as it stands now. Only the feeds
            // page is handed the configuration page's Settings again, on each Apply.
            CrawlerConfigProperties settings = this.controlCrawlerConfig.Settings;
            // Init has to run before the first feeds Apply below, which reads Feeds.
            this.controlCrawlerFeeds.Init(settings);
            this.controlCrawlerConfig.Apply += new EventHandler(this.controlCrawlerConfig_Apply);
            this.controlCrawlerMaster.Server = this.controlServer;
            this.controlCrawlerMaster.Settings = settings;
            this.controlCrawlerFeeds.Apply += new EventHandler(this.controlCrawlerFeeds_Apply);
            this.controlCategoriesConfig.Apply += new EventHandler(this.controlCategoriesConfig_Apply);
            // These direct calls give the crawler master its feed and category lists before any
            // Apply is clicked; the handlers do not read the null event args.
            this.controlCrawlerFeeds_Apply(this.controlCrawlerFeeds, null);
            this.controlCategoriesConfig_Apply(this.controlCategoriesConfig, null);
            this.controlCrawlerSlave.Server = this.controlServer;
            this.controlCrawlerSlave.Settings = settings;
            this.controlCrawlStatistics.Server = this.controlServer;
            this.controlCrawlStatistics.Settings = settings;
            this.controlDataVideos.Server = this.controlServer;
            this.controlDataVideos.Settings = settings;
            this.controlDataVideos.ViewSnapshot += new EventHandler(this.controlDataVideos_ViewSnapshot);
            this.controlDataSnapshot.Server = this.controlServer;
            this.controlDataSnapshot.Settings = settings;

            // Pages appear in the order of these calls, each new button below the earlier ones.
            AddPage("Server", this.controlServer);
            AddPage("Crawler configuration", this.controlCrawlerConfig);
            AddPage("Video categories", this.controlCategoriesConfig);
            AddPage("Video feeds", this.controlCrawlerFeeds);
            AddPage("Crawler master", this.controlCrawlerMaster);
            AddPage("Crawler slave", this.controlCrawlerSlave);
            AddPage("Crawl statistics", this.controlCrawlStatistics);
            AddPage("Videos", this.controlDataVideos);
        }

        /// <summary>
        /// Disposes the pages too: only the one shown stands in the window's controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // ShowPage takes pages out of the content panel without disposing them, so every
                // page, the snapshot page included, is disposed here.
                foreach (Control page in new Control[] { this.controlServer, this.controlCrawlerConfig, this.controlCategoriesConfig,
                                                         this.controlCrawlerFeeds, this.controlCrawlerMaster, this.controlCrawlerSlave,
                                                         this.controlCrawlStatistics, this.controlDataVideos, this.controlDataSnapshot })
                    page.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds a side menu item for a page, and the button below the others that clicks it.
        /// </summary>
        private void AddPage(String text, Control page)
        {
            SideMenuItem item = new SideMenuItem();
            item.Text = text;
            item.Tag = page;
            item.Click += new EventHandler(this.menuItem_Click);

            Button button = new Button();
            button.Text = text;
            button.Dock = DockStyle.Top;
            button.Height = 32;
            // The button passes the item as the sender, which menuItem_Click needs in order to
            // find the page in Tag.
            button.Click += delegate(object sender, EventArgs e) { item.OnClick(item, e); };
            this.panelMenu.Controls.Add(button);
            // Docked controls are laid out from the back of the z-order, so bringing each new
            // top-docked button to the front places it under the buttons added before.
            button.BringToFront();
        }

        private void ShowPage(String title, Control page)
        {
            // The page shown before is removed, not disposed, and keeps its state for the next
            // time it is chosen.
            this.contentPanel.Controls.Clear();
            page.Dock = DockStyle.Fill;
            this.contentPanel.Controls.Add(page);
            this.contentPanel.Title = title;
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            SideMenuItem item = sender as SideMenuItem;
            ShowPage(item.Text, item.Tag as Control);
        }

        private void controlCrawlerConfig_Apply(object sender, EventArgs e)
        {
            this.controlCrawlerFeeds.Settings = this.controlCrawlerConfig.Settings;
        }

        /// <summary>
        /// The crawler master gets a copy, so a round already running keeps the list it started with.
        /// </summary>
        private void controlCrawlerFeeds_Apply(object sender, EventArgs e)
        {
            this.controlCrawlerMaster.Feeds = new List<CrawlerFeed>(this.controlCrawlerFeeds.Feeds);
        }

        private void controlCategoriesConfig_Apply(object sender, EventArgs e)
        {
            // The master gets a copy, so later edits on the categories page reach it only on the
            // next Apply.
            this.controlCrawlerMaster.Categories = new List<string>(this.controlCategoriesConfig.Categories);
        }

        private void controlDataVideos_ViewSnapshot(object sender, EventArgs e)
        {
            // The page is shown before Read starts. Read ignores the request if an earlier read is
            // still running, and the page then still shows the earlier video's rows.
            ShowPage("Snapshots", this.controlDataSnapshot);
            this.controlDataSnapshot.Read((e as ViewSnapshotEventArgs).Video);
        }
    }
}
