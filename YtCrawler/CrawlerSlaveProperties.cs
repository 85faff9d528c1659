/*
 * Pairs a ControlServer with a CrawlerConfigProperties so both can be passed around as one object.
 * Both references are set in the constructor and are read-only after that.
 */
using System;

namespace YtCrawler
{
    public class CrawlerSlaveProperties : IDisposable
    {
        private ControlServer server;
        private CrawlerConfigProperties settings;

        public CrawlerSlaveProperties(ControlServer server, CrawlerConfigProperties settings)
        {
            this.server = server;
            this.settings = settings;
        }

        public ControlServer Server
        {
            get { return server; }
        }

        public CrawlerConfigProperties Settings
        {
            get { return settings; }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        /// <summary>
        /// Dispose(bool) releases nothing here; the referenced server and settings are not disposed
        /// by this call.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            
            GC.SuppressFinalize(this);
        }
    }
}
