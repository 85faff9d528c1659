/*
 * Bundles a list of video entries, a first and last index, the shared slave properties and a
 * BackgroundWorker into one read-only object. All five values are fixed at construction. Because
 * the list is stored by reference, changes made to entries through this object are seen by every
 * other holder of that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace YtCrawler
{
    public class CrawlerSlaveThreadProperties : IDisposable
    {
        private List<CrawlerSlaveEntry> videos;
        private uint first;
        private uint last;
        private CrawlerSlaveProperties slave;
        private BackgroundWorker thread;

        public CrawlerSlaveThreadProperties(List<CrawlerSlaveEntry> videos, uint first, uint last, CrawlerSlaveProperties slave, BackgroundWorker thread)
        {
            // The list is stored as passed, not copied, and no check ties first and last to its
            // size.
            this.videos = videos;
            this.first = first;
            this.last = last;
            this.slave = slave;
            this.thread = thread;
        }

        public List<CrawlerSlaveEntry> Videos
        {
            get { return videos; }
        }

        public uint First
        {
            get { return first; }
        }

        public uint Last
        {
            get { return last; }
        }

        public CrawlerSlaveProperties Slave
        {
            get { return slave; }
        }

        public BackgroundWorker Thread
        {
            get { return thread; }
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
