/*
 * Holds an immutable record of a type byte, a description and an unsigned count, all set once in
 * the constructor and exposed only through read-only properties.
 */
using System;

namespace YtCrawler
{
    public class CrawlerMasterUserState : IDisposable
    {
        private byte type;
        private string description;
        private uint count;

        public CrawlerMasterUserState(byte type, string description, uint count)
        {
            this.type = type;
            this.description = description;
            this.count = count;
        }

        public byte Type
        {
            get { return type; }
        }

        public string Description
        {
            get { return description; }
        }

        public uint Count
        {
            get { return count; }
        }

        /// <summary>
        /// Releases nothing when called with true; Dispose() calls it with true and then suppresses
        /// finalization, so subclasses can override it to free their own resources.
        /// </summary>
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
