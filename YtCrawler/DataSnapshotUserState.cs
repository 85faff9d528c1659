/*
 * Carries a byte code with one of two payloads: either a row number and a DataSnapshotProperties
 * snapshot, or a text message, depending on which constructor is used. Fields the chosen
 * constructor skips keep their defaults: row 0 and null properties in the message form, and a null
 * message in the snapshot form. Readers therefore need a null check before using Properties or
 * Message.
 */
using System;

namespace YtCrawler
{
    public class DataSnapshotUserState : IDisposable
    {
        //
        // Raw property values
        //
        private byte code;
        private uint row;
        private string message;
        private DataSnapshotProperties properties;

        //
        // Constructor
        //
        public DataSnapshotUserState(byte code, uint row, DataSnapshotProperties properties)
        {
            this.code = code;
            this.row = row;
            // The snapshot is stored by reference, not copied. Disposing this object does not
            // dispose it, so its owner stays responsible for that.
            this.properties = properties;
        }

        public DataSnapshotUserState(byte code, string message)
        {
            this.code = code;
            this.message = message;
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
        public byte Code
        {
            get
            {
                return code;
            }
        }
        public uint Row
        {
            get
            {
                return row;
            }
        }
        public string Message
        {
            get
            {
                return message;
            }
        }
        public DataSnapshotProperties Properties
        {
            get
            {
                return properties;
            }
        }

        //
        // Disposal pattern.
        //
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
