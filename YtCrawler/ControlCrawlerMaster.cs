using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace YtCrawler
{
    /// <summary>
    /// Crawler master page: each round crawls the enabled feeds, in their order, into the videos
    /// table, and a new round starts Settings.MasterCrawlPeriod after the last one.
    /// </summary>
    public class ControlCrawlerMaster : ControlCrawler
    {
        private List<CrawlerFeed> feeds;
        private List<string> categories;

        public ControlCrawlerMaster()
            : base("Videos")
        {
        }

        /// <summary>
        /// The feeds in crawl order, a copy of the feeds page's list as last applied.
        /// </summary>
        public List<CrawlerFeed> Feeds
        {
            get { return feeds; }
            set { feeds = value; }
        }

        /// <summary>
        /// The video categories, a copy of the categories page's list as last applied.
        /// </summary>
        public List<string> Categories
        {
            get { return categories; }
            set { categories = value; }
        }

        protected override TimeSpan Period
        {
            get { return Settings.MasterCrawlPeriod; }
        }

        protected override void Crawl(BackgroundWorker worker)
        {
            using (CrawlerMaster master = new CrawlerMaster(new CrawlerMasterProperties(Server, Settings, feeds, categories), worker))
                master.Execute();
        }

        protected override void LogState(Object userState)
        {
            CrawlerMasterUserState state = (CrawlerMasterUserState)userState;
            Log(state.Type, state.Description, state.Count);
        }
    }
}
