using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Google.GData.YouTube;
using System.ComponentModel;
using Google.GData.Client;

namespace YtCrawler
{
    /// <summary>
    /// Holds the video list, the crawl tallies and the worker-completion count for one slave.
    /// Dispose releases nothing.
    /// </summary>
    public class CrawlerSlave : IDisposable
    {
        private CrawlerSlaveProperties properties;
        private BackgroundWorker worker;

        private List<CrawlerSlaveEntry> videos;
        private uint videosCrawled;
        private uint videosSuccess;
        private uint videosFail;
        
        private BackgroundWorker[] threads;
        private uint threadsCount;
        private uint threadsCompleted;

        public CrawlerSlave(CrawlerSlaveProperties properties, BackgroundWorker worker)
        {
            this.properties = properties;
            this.worker = worker;
        }

        /// <summary>
        /// Counts every finished worker, since RunWorkerCompleted is raised on success, failure or
        /// cancellation alike.
        /// </summary>
        private void ThreadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.threadsCompleted++;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            
            GC.SuppressFinalize(this);
        }
    }
}
