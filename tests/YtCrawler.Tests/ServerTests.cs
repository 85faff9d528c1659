/*
 * Takes ControlServer through a good connect, lock, unlock, disconnect and log clear, then through
 * a failed connect with a wrong password. After each step it checks the log rows, button states
 * and connection state.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace YtCrawler.Tests
{
    /// <summary>
    /// The Server page against PostgreSQL.
    /// </summary>
    public class ServerTests
    {
        [Fact]
        public void ConnectDisconnectAndLock()
        {
            using (ControlServer server = new ControlServer())
            {
                // The counters show that Connected and Disconnected each fire exactly once.
                int connected = 0;
                int disconnected = 0;
                server.Connected += delegate { connected++; };
                server.Disconnected += delegate { disconnected++; };
                ListView log = Helpers.Field<ListView>(server, "listViewLog");
                ToolStripButton connect = Helpers.Field<ToolStripButton>(server, "toolStripButtonConnect");
                ToolStripButton disconnect = Helpers.Field<ToolStripButton>(server, "toolStripButtonDisconnect");

                Helpers.Connect(server);
                Assert.Equal(ConnectionState.Open, server.Connection.State);
                // Log rows hold the message in SubItems[2]; SubItems[1] holds the level that the
                // error test checks.
                Assert.Equal("Connected to database: " + Helpers.DataSource, log.Items[0].SubItems[2].Text);
                Assert.Equal(1, connected);
                Assert.False(connect.Enabled);
                Assert.True(disconnect.Enabled);

                // Lock takes the test as owner. While locked, Disconnect is disabled; Unlock with
                // the same owner enables it again.
                server.Lock(this);
                Assert.True(server.Locked);
                Assert.False(disconnect.Enabled);
                server.Unlock(this);
                Assert.False(server.Locked);
                Assert.True(disconnect.Enabled);

                disconnect.PerformClick();
                Assert.Equal(ConnectionState.Closed, server.Connection.State);
                Assert.Equal(1, disconnected);
                Assert.True(connect.Enabled);
                // One connect and one disconnect leave two log rows.
                Assert.Equal(2, log.Items.Count);

                Helpers.Click(server, "toolStripButtonClear");
                Assert.Empty(log.Items);
            }
        }

        [Fact]
        public void AWrongPasswordIsLoggedAsAnError()
        {
            using (ControlServer server = new ControlServer())
            {
                server.Server.DataSource = Helpers.DataSource;
                server.Server.Username = Helpers.User;
                server.Server.Password = "wrong";

                // Connect returns false instead of throwing, and Connection can still be read and
                // is Closed afterwards.
                Assert.False(server.Connect());

                ListView log = Helpers.Field<ListView>(server, "listViewLog");
                Assert.Equal("Error", log.Items[0].SubItems[1].Text);
                Assert.Contains("password", log.Items[0].SubItems[2].Text);
                Assert.Equal(ConnectionState.Closed, server.Connection.State);
            }
        }
    }
}
