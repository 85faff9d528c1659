/*
 * Checks the main window's side menu and the configuration pages by clicking their toolbar buttons
 * and reading private fields through Helpers.Field. The category and feed pages are tested on
 * their own, without a database. The configuration test goes through FormMain, where applying
 * settings on one page is expected to update the feeds page and both logs.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using FenvoDor;
using Xunit;

namespace YtCrawler.Tests
{
    /// <summary>
    /// The main window and the configuration pages.
    /// </summary>
    public class PageTests
    {
        [Fact]
        public void EachSideMenuButtonShowsItsPageUnderItsName()
        {
            using (FormMain form = new FormMain())
            {
                form.Show();
                ContentPanel content = Helpers.Field<ContentPanel>(form, "contentPanel");
                Control.ControlCollection buttons = Helpers.Field<Panel>(form, "panelMenu").Controls;
                string[] pages = { "controlServer", "controlCrawlerConfig", "controlCategoriesConfig", "controlCrawlerFeeds",
                                   "controlCrawlerMaster", "controlCrawlerSlave", "controlCrawlStatistics", "controlDataVideos" };

                // One button per page, eight in all.
                Assert.Equal(pages.Length, buttons.Count);
                for (int i = 0; i < pages.Length; i++)
                {
                    // The buttons stand top to bottom in the order of the pages.
                    Button button = (Button)buttons[pages.Length - 1 - i];
                    // For i = 0, the button taken is buttons[7]. Each click must put the button's
                    // text in the panel title and leave the matching page as the panel's only
                    // control, so every click replaces the previous page.
                    button.PerformClick();
                    Assert.Equal(button.Text, content.Title);
                    Assert.Same(Helpers.Field<Control>(form, pages[i]), content.Controls[0]);
                    Assert.Single(content.Controls);
                }
            }
        }

        [Fact]
        public void ApplyingTheConfigurationRefreshesTheFeeds()
        {
            using (FormMain form = new FormMain())
            {
                ControlCrawlerConfig config = Helpers.Field<ControlCrawlerConfig>(form, "controlCrawlerConfig");
                ControlCrawlerFeeds feeds = Helpers.Field<ControlCrawlerFeeds>(form, "controlCrawlerFeeds");
                // A fresh FormMain starts with ten feeds, and index 9 is disabled.
                Assert.Equal(10, feeds.Feeds.Count);
                Assert.False(feeds.Feeds[9].Enabled);

                // Changing Settings alone leaves the feeds untouched; only the Apply click passes
                // them on. The asserts pair feed 9 with CrawlFeedTopRated and feed 4 with
                // CrawlFeedMostRecent.
                config.Settings.CrawlFeedTopRated = true;
                config.Settings.CrawlFeedMostRecent = false;
                Assert.False(feeds.Feeds[9].Enabled);
                Helpers.Click(config, "toolStripButtonApply");

                Assert.True(feeds.Feeds[9].Enabled);
                Assert.False(feeds.Feeds[4].Enabled);
                // Apply is expected to write one entry to each page's log and to enable the feeds
                // page's Clear button.
                Assert.Single(Helpers.Field<ListView>(config, "listViewLog").Items);
                Assert.Single(Helpers.Field<ListView>(feeds, "listViewLog").Items);
                Assert.True(Helpers.Field<ToolStripButton>(feeds, "toolStripButtonClear").Enabled);
            }
        }

        [Fact]
        public void CategoriesStaySortedAndRemoveTakesTheSelectedOne()
        {
            using (Form form = new Form())
            using (ControlCategoriesConfig page = new ControlCategoriesConfig())
            {
                form.Controls.Add(page);
                form.Show();
                ToolStripTextBox text = Helpers.Field<ToolStripTextBox>(page, "toolStripTextBoxNew");
                foreach (string category in new string[] { "Music", "Comedy", "Sports" })
                {
                    text.Text = category;
                    Helpers.Click(page, "toolStripButtonAdd");
                }
                // Categories comes back sorted even though Music was added first. After the last
                // add, the Add button is expected to be disabled.
                Assert.Equal(new List<string> { "Comedy", "Music", "Sports" }, page.Categories);
                Assert.False(Helpers.Field<ToolStripButton>(page, "toolStripButtonAdd").Enabled);

                // The list shows the order of adding: Music is the first item.
                ListView list = Helpers.Field<ListView>(page, "listView");
                list.Items[0].Selected = true;
                Helpers.Click(page, "toolStripButtonRemove");
                // Removing list item 0 takes out Music, not Comedy, so the list index is not used
                // as a position in the sorted Categories.
                Assert.Equal(new List<string> { "Comedy", "Sports" }, page.Categories);
                Assert.Equal(2, list.Items.Count);
            }
        }

        [Fact]
        public void MovingAFeedChangesTheCrawlOrder()
        {
            using (Form form = new Form())
            using (ControlCrawlerFeeds page = new ControlCrawlerFeeds())
            {
                form.Controls.Add(page);
                form.Show();
                // Init with default settings fills the list. The asserts imply the first five
                // feeds start with Index 0 to 4.
                page.Init(new CrawlerConfigProperties());
                ListView list = Helpers.Field<ListView>(page, "listView");

                list.Items[4].Selected = true;
                Helpers.Click(page, "toolStripButtonUp");
                // Up on item 4 leaves Feeds[3].Index at 4 and Feeds[4].Index at 3. Down on item 0
                // then swaps the Index values of feeds 0 and 1.
                Assert.Equal(new ushort[] { 0, 1, 2, 4, 3 }, Indexes(page, 5));

                list.Items[0].Selected = true;
                Helpers.Click(page, "toolStripButtonDown");
                Assert.Equal(new ushort[] { 1, 0, 2, 4, 3 }, Indexes(page, 5));
            }
        }

        /// <summary>
        /// Reads the Index of the first count feeds, in Feeds order.
        /// </summary>
        private static ushort[] Indexes(ControlCrawlerFeeds page, int count)
        {
            ushort[] indexes = new ushort[count];
            for (int i = 0; i < count; i++)
                indexes[i] = page.Feeds[i].Index;
            return indexes;
        }
    }
}
