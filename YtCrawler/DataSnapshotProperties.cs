/*
 * Holds one fixed snapshot of nine values: a timestamp, a video string and seven decimal counts.
 * The constructor sets them once, and get-only properties read them back. The DisplayName
 * attributes from System.ComponentModel supply the label that component-model consumers, such as
 * property grids or bound grid columns, show for each property. Disposal runs from Dispose()
 * through Dispose(true) to ReleaseResources. No field is cleared on the way, so every property
 * stays readable after disposal.
 */
using System;
using System.ComponentModel;

namespace YtCrawler
{
    public class DataSnapshotProperties : IDisposable
    {
        //
        // Raw property values
        //
        private DateTime timestamp;
        private string video;
        private decimal views;
        private decimal comments;
        private decimal rating;
        private decimal slave;
        private decimal errors;
        private decimal error;
        private decimal retries;

        //
        // Constructor
        //
        public DataSnapshotProperties(DateTime timestamp, string video, decimal views, decimal comments, decimal rating, decimal slave, decimal errors, decimal error, decimal retries)
        {
            // Values are stored exactly as given with no validation, so a null video, negative
            // counts or a default timestamp are all accepted and returned unchanged by the
            // getters.
            this.timestamp = timestamp;
            this.video = video;
            this.views = views;
            this.comments = comments;
            this.rating = rating;
            this.slave = slave;
            this.errors = errors;
            this.error = error;
            this.retries = retries;
        }

        //
        // All custom disposal logic should be encapsulated in here...
        //
        private void ReleaseResources()
        {
        }
        
        //
        // Read-only property accessors
        //
        [DisplayName("Retries")]
        public decimal Retries
        {
            get
            {
                return retries;
            }
        }
        /// <summary>
        /// Each getter returns its field with no computation. The DisplayName text is a literal
        /// string, so renaming a property leaves the displayed label as it was unless the attribute
        /// is edited too.
        /// </summary>
        [DisplayName("Error")]
        public decimal Error
        {
            get
            {
                return error;
            }
        }
        [DisplayName("Errors")]
        public decimal Errors
        {
            get
            {
                return errors;
            }
        }
        [DisplayName("Slave")]
        public decimal Slave
        {
            get
            {
                return slave;
            }
        }
        [DisplayName("Rating")]
        public decimal Rating
        {
            get
            {
                return rating;
            }
        }
        [DisplayName("Comments")]
        public decimal Comments
        {
            get
            {
                return comments;
            }
        }
        [DisplayName("Views")]
        public decimal Views
        {
            get
            {
                return views;
            }
        }
        [DisplayName("Video")]
        public string Video
        {
            get
            {
                return video;
            }
        }
        [DisplayName("Timestamp")]
        public DateTime Timestamp
        {
            get
            {
                return timestamp;
            }
        }

        //
        // Disposal pattern.
        //
        protected virtual void Dispose(bool disposing)
        {
            // ReleaseResources runs only when disposing is true, that is, from an explicit Dispose
            // call. There is no guard flag, so each extra Dispose call runs it again.
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // The class declares no finalizer, so SuppressFinalize only has an effect for a
            // derived class that adds one. It is called after Dispose(true) so that finalization
            // is not yet suppressed if disposal throws.
            GC.SuppressFinalize(this);
        }
    }
}
