/*
 * Holds the settings for a database server connection as plain properties: data source, user name,
 * password and a pooling switch. Their attributes give each property a label, group and help text
 * for a property grid. Pooling starts enabled, and the string values start null until they are
 * set.
 */
using System;
using System.ComponentModel;

namespace YtCrawler
{
    /// <summary>
    /// A property grid selects DataSource first by default.
    /// </summary>
    [DefaultProperty("DataSource")]
    public class ServerProperties: IDisposable
    {
        #region Data Members
        private string dataSource;
        private string username;
        private string password;
        private bool pooling;
        #endregion

        #region Construction & Finalization
        public ServerProperties()
        {
            // A new instance has pooling enabled unless a caller turns it off.
            pooling = true;
        }
        #endregion

        #region Private Method
        private void ReleaseManagedResources()
        {
        }
        #endregion

        #region Public Properties
        [DisplayName("Pooling")]
        [Category("Configuration"), Description("Specify whether connection pooling is enabled.")]
        public bool Pooling
        {
            get { return pooling; }
            set { pooling = value; }
        }

        [Category("Database"), Description("Enter the database source name."), DisplayName("Data source")]
        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }
        /// <summary>
        /// The grid masks the typed value, but the string is stored as entered.
        /// </summary>
        [Description("Enter the password."), DisplayName("Password"), Category("Authentication")]
        [PasswordPropertyText(true)]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        
        [Description("Enter the user name."), Category("Authentication"), DisplayName("User name")]
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        #endregion

        #region IDisposable Members
        // Dispose function
        protected virtual void Dispose(bool disposing)
        {
            // Only a call with true, such as the one from Dispose(), runs the managed cleanup
            // hook.
            if (disposing)
            {
                ReleaseManagedResources();
            }
        }

        public void Dispose()
        {
            // Take yourself off of the finalization queue
            // to prevent finalization code for this object
            // from executing a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
