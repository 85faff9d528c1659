using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Oracle.DataAccess.Client;
using Xunit;
using YouTubeFeeds;
using YtCrawler;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace YtCrawler.Tests
{
    /// <summary>
    /// What the tests share: the YouTube feed stand-in on the port that http_proxy names, serving
    /// videos.tsv; a connected server over an emptied database; the Windows Forms message loop.
    /// </summary>
    static class Helpers
    {
        public const string DataSource = "localhost/ytcrawler_test";
        public const string User = "ytcrawler";

        static Helpers()
        {
            new FeedServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "videos.tsv"),
                           new Uri(Environment.GetEnvironmentVariable("http_proxy")).Port).Start();
        }

        /// <summary>
        /// Connects server with the README's values, but to the tests' own database, over empty tables.
        /// </summary>
        public static ControlServer Connect(ControlServer server)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            server.Server.DataSource = DataSource;
            server.Server.Username = User;
            server.Server.Password = User;
            Assert.True(server.Connect());
            Execute(server, "DELETE FROM youtube.snapshot");
            Execute(server, "DELETE FROM youtube.videos");
            return server;
        }

        public static void Execute(ControlServer server, string sql)
        {
            new OracleCommand(sql, server.Connection).ExecuteNonQuery();
        }

        /// <summary>
        /// A video as the master stores it.
        /// </summary>
        public static void InsertVideo(ControlServer server, string id, string category, decimal views, decimal slave, decimal schedule, DateTime crawlFirst)
        {
            OracleCommand insert = new OracleCommand("INSERT INTO youtube.videos VALUES (:id, 'title', 'author', 60, :category, :published, :views, 0, 1.5, 1, 0, :slave, :schedule, 'uri', 0, 0, :first, :first)", server.Connection);
            insert.Parameters.Add("id", OracleDbType.Varchar2, id, ParameterDirection.Input);
            insert.Parameters.Add("category", OracleDbType.Varchar2, category, ParameterDirection.Input);
            insert.Parameters.Add("published", OracleDbType.Date, new DateTime(2008, 5, 1), ParameterDirection.Input);
            insert.Parameters.Add("views", OracleDbType.Decimal, views, ParameterDirection.Input);
            insert.Parameters.Add("slave", OracleDbType.Decimal, slave, ParameterDirection.Input);
            insert.Parameters.Add("schedule", OracleDbType.Decimal, schedule, ParameterDirection.Input);
            insert.Parameters.Add("first", OracleDbType.Date, crawlFirst, ParameterDirection.Input);
            insert.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs the message loop until condition holds.
        /// </summary>
        public static void Until(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// A private field of a page or of the main window.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void Click(object owner, string button)
        {
            Field<ToolStripButton>(owner, button).PerformClick();
        }
    }
}
