/*
 * Provides a user control for opening and closing one Oracle connection, with a property grid for
 * the server settings above a timestamped event log. Connect builds the connection string from the
 * grid's ServerProperties object and opens the connection. Connect and Disconnect each log the
 * outcome, raise Connected or Disconnected on success and set the toolbar buttons to match. Lock
 * and Unlock keep a set of owner objects; while any owner holds the lock, both connection buttons
 * stay disabled. Calling Connect or Disconnect in code does not check the lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Oracle.DataAccess.Client;

namespace YtCrawler
{
    /// <summary>
    /// Owners share the one OracleConnection exposed by Connection; Locked reports whether any
    /// owner is registered.
    /// </summary>
    public class ControlServer : UserControl
    {
        #region Private Declarations
        private SplitContainer splitContainer;
        private PropertyGrid propertyGrid;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonConnect;
        private ToolStripButton toolStripButtonDisconnect;
        private ListView listViewLog;
        private ColumnHeader columnHeaderTime;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderDescription;
        private ImageList imageList;
        private ToolStripButton toolStripButtonClear;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Owns the image list, so disposing it releases the log icons.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Server properties.
        /// </summary>
        private ServerProperties properties;
        /// <summary>
        /// Oracle database connection.
        /// </summary>
        private OracleConnection oracleConnection;
        /// <summary>
        /// List with lock owners.
        /// </summary>
        private List<Object> lockOwners;
        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlServer()
        {
            // If building the child controls fails, the partly built control is disposed before
            // the exception is rethrown.
            try
            {
                InitializeComponent();

                // Create the server properties.
                this.properties = new ServerProperties();
                // The grid edits this same ServerProperties instance, so Connect reads whatever
                // the user last typed.
                this.propertyGrid.SelectedObject = this.properties;

                // Create lock owners list.
                this.lockOwners = new List<Object>();
            }
            catch
            {
                base.Dispose( true );
                throw;
            }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        override protected void Dispose( Boolean disposing )
        {
            // The base dispose runs in the finally block, so the base control is still cleaned up
            // if disposing the components throws.
            if ( disposing )
            {
                try
                {
                    if (components != null)
                        components.Dispose();

                    IDisposable disposableOwners = this.lockOwners as IDisposable;
                    if ( null != disposableOwners )
                        disposableOwners.Dispose();
                }
                finally
                {
                    base.Dispose( true );
                }
            }
            else
                base.Dispose( false );
        }
        #endregion

        /// <summary>
        /// Builds the layout: the property grid fills the top panel (splitter at 238 of 425 pixels)
        /// and the log list fills the bottom panel under the toolbar. Disconnect and Clear start
        /// disabled. The connection is created here with no connection string; Connect sets one
        /// before each open.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager( typeof( ControlServer ) );
            this.splitContainer = new SplitContainer();
            this.propertyGrid = new PropertyGrid();
            this.listViewLog = new ListView();
            this.columnHeaderTime = new ColumnHeader();
            this.columnHeaderType = new ColumnHeader();
            this.columnHeaderDescription = new ColumnHeader();
            this.imageList = new ImageList( this.components );
            this.toolStrip = new ToolStrip();
            this.toolStripButtonConnect = new ToolStripButton();
            this.toolStripButtonDisconnect = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonClear = new ToolStripButton();
            this.oracleConnection = new OracleConnection();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point( 0, 0 );
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add( this.propertyGrid );
            this.splitContainer.Panel2.Controls.Add( this.listViewLog );
            this.splitContainer.Panel2.Controls.Add( this.toolStrip );
            this.splitContainer.Size = new Size( 584, 425 );
            this.splitContainer.SplitterDistance = 238;
            this.splitContainer.TabIndex = 0;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = DockStyle.Fill;
            this.propertyGrid.Location = new Point( 0, 0 );
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            this.propertyGrid.Size = new Size( 584, 238 );
            this.propertyGrid.TabIndex = 0;
            // 
            // listViewLog
            // 
            this.listViewLog.BorderStyle = BorderStyle.None;
            this.listViewLog.Columns.AddRange( new ColumnHeader[] {
                this.columnHeaderTime,
                this.columnHeaderType,
                this.columnHeaderDescription } );
            this.listViewLog.Dock = DockStyle.Fill;
            this.listViewLog.FullRowSelect = true;
            this.listViewLog.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewLog.HideSelection = false;
            this.listViewLog.LargeImageList = this.imageList;
            this.listViewLog.Location = new Point( 0, 25 );
            this.listViewLog.MultiSelect = false;
            this.listViewLog.Name = "listViewLog";
            this.listViewLog.Size = new Size( 584, 158 );
            this.listViewLog.SmallImageList = this.imageList;
            this.listViewLog.TabIndex = 1;
            this.listViewLog.UseCompatibleStateImageBehavior = false;
            this.listViewLog.View = View.Details;
            // 
            // columnHeaderTime
            // 
            this.columnHeaderTime.Text = "Time";
            this.columnHeaderTime.Width = 142;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Type";
            this.columnHeaderType.Width = 73;
            // 
            // columnHeaderDescription
            // 
            this.columnHeaderDescription.Text = "Description";
            this.columnHeaderDescription.Width = 364;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ( ImageListStreamer )resources.GetObject( "imageList.ImageStream" );
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName( 0, "Icon038.png" );
            this.imageList.Images.SetKeyName( 1, "Icon025.png" );
            this.imageList.Images.SetKeyName( 2, "Icon017.png" );
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange( new ToolStripItem[] {
                this.toolStripButtonConnect,
                this.toolStripButtonDisconnect,
                this.toolStripSeparator1,
                this.toolStripButtonClear } );
            this.toolStrip.Location = new Point( 0, 0 );
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size( 584, 25 );
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButtonConnect
            // 
            this.toolStripButtonConnect.Image = ( Image )resources.GetObject( "toolStripButtonConnect.Image" );
            this.toolStripButtonConnect.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonConnect.Name = "toolStripButtonConnect";
            this.toolStripButtonConnect.Size = new Size( 67, 22 );
            this.toolStripButtonConnect.Text = "Connect";
            this.toolStripButtonConnect.Click += new EventHandler( this.toolStripButtonConnect_Click );
            // 
            // toolStripButtonDisconnect
            // 
            this.toolStripButtonDisconnect.Enabled = false;
            this.toolStripButtonDisconnect.Image = ( Image )resources.GetObject( "toolStripButtonDisconnect.Image" );
            this.toolStripButtonDisconnect.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDisconnect.Name = "toolStripButtonDisconnect";
            this.toolStripButtonDisconnect.Size = new Size( 79, 22 );
            this.toolStripButtonDisconnect.Text = "Disconnect";
            this.toolStripButtonDisconnect.Click += new EventHandler( this.toolStripButtonDisconnect_Click );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size( 6, 25 );
            // 
            // toolStripButtonClear
            // 
            this.toolStripButtonClear.Enabled = false;
            this.toolStripButtonClear.Image = ( Image )resources.GetObject( "toolStripButtonClear.Image" );
            this.toolStripButtonClear.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonClear.Name = "toolStripButtonClear";
            this.toolStripButtonClear.Size = new Size( 69, 22 );
            this.toolStripButtonClear.Text = "Clear log";
            this.toolStripButtonClear.Click += new EventHandler( this.toolStripButtonClear_Click );
            // 
            // ControlServer
            // 
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add( this.splitContainer );
            this.Name = "ControlServer";
            this.Size = new Size( 584, 425 );
            this.splitContainer.Panel1.ResumeLayout( false );
            this.splitContainer.Panel2.ResumeLayout( false );
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout( false );
            this.toolStrip.ResumeLayout( false );
            this.toolStrip.PerformLayout();
            this.ResumeLayout( false );
        }

        /// <summary>
        /// Server properties.
        /// </summary>
        public ServerProperties Server { get { return properties; } }
        
        /// <summary>
        /// Oracle database connection.
        /// </summary>
        public OracleConnection Connection { get { return oracleConnection; } }

        /// <summary>
        /// Oracle source
        /// </summary>
        public String DataSource { get { return properties.DataSource; } }

        /// <summary>
        /// Is the control locked?
        /// </summary>
        public Boolean Locked { get { return ( this.lockOwners.Count > 0 ); } }

        /// <summary>
        /// This event is raised when connected to the database.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// This event is raised when disconnected from the database.
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// Raise the Connected event.
        /// </summary>
        protected void RaiseConnected( object sender, EventArgs e )
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler handler = Connected;
            if ( handler != null )
                handler( sender, e );
        }

        /// <summary>
        /// Raise the Disconnected event.
        /// </summary>
        protected void RaiseDisconnected( object sender, EventArgs e )
        {
            EventHandler handler = Disconnected;
            if ( handler != null )
                handler( sender, e );
        }

        #region Public Methods

        /// <summary>
        /// Connect to the database.
        /// </summary>
        public Boolean Connect()
        {
            Boolean status = false;

            // Only a Closed connection may be opened; any other state, such as Open, gets a
            // warning and returns false without touching the connection string.
            if ( ConnectionState.Closed != oracleConnection.State )
            {
                Log( 1, "Warning", "Cannot connect at this time, the connection state is: " + oracleConnection.State );
                return false;
            }

            // Set the connection parameters
            // The grid values are read only here, so edits made while connected take effect on the
            // next Connect. The Pooling value is written as "True" or "False".
            oracleConnection.ConnectionString = "Data Source=" + properties.DataSource +
                                                ";User Id=" + properties.Username +
                                                ";Password=" + properties.Password +
                                                ";Pooling=" + properties.Pooling.ToString() + ";";

            try
            {
                // If Open throws, the catch logs the message as an error (icon 2). The buttons
                // stay as they were, no event is raised and false is returned.
                oracleConnection.Open();

                Log( 0, "Information", "Connected to database: " + properties.DataSource );

                // Update controls.
                toolStripButtonConnect.Enabled = false;
                // A lock taken before connecting keeps Disconnect disabled even after a successful
                // open.
                toolStripButtonDisconnect.Enabled = !Locked;

                // Connected is raised with null event args, so handlers must not read the
                // argument.
                RaiseConnected( this, null );

                // Connection succesfull
                status = true;
            }
            catch (Exception e)
            {
                Log( 2, "Error", e.Message );
            }

            return status;
        }

        /// <summary>
        /// Disconnect from the database.
        /// </summary>
        public Boolean Disconnect()
        {
            Boolean status = false;

            // Only an Open connection can be closed; for example, a Closed connection logs a
            // warning and returns false.
            if ( ConnectionState.Open != oracleConnection.State )
            {
                Log( 1, "Warning", "Cannot disconnect at this time, the connection state is: " + oracleConnection.State );
                return false;
            }

            try
            {
                oracleConnection.Close();

                Log( 0, "Information", "Disconnected from database:  " + properties.DataSource );

                // Update controls.
                this.toolStripButtonConnect.Enabled = !Locked;
                // Disconnect is disabled whether or not the control is locked, because the
                // connection is now closed.
                this.toolStripButtonDisconnect.Enabled = false;

                this.RaiseDisconnected( this, null );

                status = true;
            }
            catch (Exception e)
            {
                Log( 2, "Error", e.Message );
            }

            return status;
        }

        /// <summary>
        /// Lock a server.
        /// </summary>
        /// <param name="owner">This value identifies the lock owner.</param>
        public void Lock( Object owner )
        {
            // Both buttons are disabled on every call, even for an owner that is already
            // registered.
            toolStripButtonConnect.Enabled = false;
            toolStripButtonDisconnect.Enabled = false;

            // Each owner is stored at most once, so locking twice with the same owner needs only
            // one Unlock.
            if ( !this.lockOwners.Contains( owner ) )
                this.lockOwners.Add( owner );
        }

        /// <summary>
        /// Unlock a server.
        /// </summary>
        /// <param name="owner">This value identifies the lock owner.</param>
        public void Unlock( Object owner )
        {
            // Removing an owner that was never added does nothing. The buttons are restored only
            // after the last owner is gone: after Lock(a), Lock(b) and Unlock(a), the control
            // stays locked; Unlock(b) then enables the buttons.
            this.lockOwners.Remove( owner );

            if ( 0 == this.lockOwners.Count )
            {
                // The buttons follow the current connection state, so exactly one of Connect or
                // Disconnect ends up enabled.
                this.toolStripButtonConnect.Enabled = ( ConnectionState.Open != oracleConnection.State );
                this.toolStripButtonDisconnect.Enabled = ( ConnectionState.Open == oracleConnection.State );
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Connect.
        /// </summary>
        private void toolStripButtonConnect_Click( object sender, EventArgs e )
        {
            Connect();
        }

        /// <summary>
        /// Disconnect.
        /// </summary>
        private void toolStripButtonDisconnect_Click( object sender, EventArgs e )
        {
            Disconnect();
        }

        /// <summary>
        /// Clear the log.
        /// </summary>
        private void toolStripButtonClear_Click( object sender, EventArgs e )
        {
            this.listViewLog.Items.Clear();
            // Clear stays disabled until Log adds the next entry.
            this.toolStripButtonClear.Enabled = false;
        }

        /// <summary>
        /// Write into the log.
        /// </summary>
        private void Log( UInt32 image, String type, String description )
        {
            // The entry's first column is the short date plus the long time. The image index picks
            // the icon: the callers use 0 for Information, 1 for Warning and 2 for Error.
            DateTime dt = DateTime.Now;
            ListViewItem item = new ListViewItem( dt.ToShortDateString() + " " + dt.ToLongTimeString() );

            item.ImageIndex = ( int )image;
            // Sub-items fill the Type and Description columns in the order the columns were added.
            item.SubItems.Add( type );
            item.SubItems.Add( description );
            this.listViewLog.Items.Add( item );

            this.toolStripButtonClear.Enabled = true;
        }
        #endregion
    }
}
