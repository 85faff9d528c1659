using System;
using System.ComponentModel;

namespace YtCrawler
{
    /// <summary>
    /// Crawler slave page: each round records a snapshot of the statistics of the slave's active
    /// videos, and a new round starts Settings.SlaveCrawlPeriod after the last one.
    /// </summary>
    public class ControlCrawlerSlave : ControlCrawler
    {
        public ControlCrawlerSlave()
            : base("Total", "Crawled", "Success", "Fail")
        {
        }

        protected override TimeSpan Period
        {
            get { return Settings.SlaveCrawlPeriod; }
        }

        protected override void Crawl(BackgroundWorker worker)
        {
            using (CrawlerSlave slave = new CrawlerSlave(new CrawlerSlaveProperties(Server, Settings), worker))
                slave.Execute();
        }

        protected override void LogState(Object userState)
        {
            CrawlerSlaveUserState state = (CrawlerSlaveUserState)userState;
            Log(state.Type, state.Description, state.VideosTotal, state.VideosCrawled, state.VideosSuccess, state.VideosFail);
        }
    }
}
