/*
 * Tracks one video's crawl state by its id: a done flag, crawl time, comment, rating and view
 * figures, plus error and retry counters. All fields except the id can be changed through setters
 * after construction. Fields are stored unsigned and exposed signed, converted by casts in each
 * accessor.
 */
using System;

namespace YtCrawler
{
    public class CrawlerSlaveEntry : IDisposable
    {
        private bool done;
        private string id; //video id
        private DateTime time; //date video crawled
        private int comments; //comment count
        private double rating; //video rating
        private int views; //video view count
        private ushort errors; //number of retrieval errors
        private uint error; //last recorded error code
        private ushort retries; //number of time retrieval was attempted for video

        public CrawlerSlaveEntry(string id)
        {
            this.done = false;
            this.id = id;
            // MinValue and the -1 values mark figures not yet filled in, so a real zero count can
            // be told apart from one never retrieved.
            this.time = DateTime.MinValue;
            this.comments = -1;
            this.rating = -1.00;
            this.views = -1;
            this.errors = 0;
            this.error = 0;
            this.retries = 0;
        }

        public bool Done
        {
            get { return done; }
            set { done = value; }
        }

        public string Id
        {
            get { return id; }
        }

        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }

        public int Comments
        {
            get { return comments; }
            set { comments = value; }
        }

        public double Rating
        {
            get { return rating; }
            set { rating = value; }
        }

        public int Views
        {
            get { return views; }
            set { views = value; }
        }

        /// <summary>
        /// The cast is unchecked by default, so stored counts above 32767 read back negative: 40000
        /// returns -25536. Setting -1 stores 65535.
        /// </summary>
        public short Errors
        {
            get { return (short)errors; }
            set { errors = (ushort)value; }
        }

        /// <summary>
        /// The unsigned code is reinterpreted as signed, so codes above int.MaxValue read back
        /// negative and round-trip through the setter unchanged.
        /// </summary>
        public int Error
        {
            get { return (int)error; }
            set { error = (uint)value; }
        }

        public short Retries
        {
            get { return (short)retries; }
            set { retries = (ushort)value; }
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
