/*
 * Exercises the crawler master and slave end to end against the feed server's Atom feeds and the
 * PostgreSQL tables youtube.videos and youtube.snapshot. Three tests build a FormMain, reach its
 * controls by private field name through Helpers.Field, press tool strip buttons with
 * Helpers.Click and poll the log ListView with Helpers.Until. The other three run CrawlerMaster or
 * CrawlerSlave directly with a BackgroundWorker. Every test first connects a ControlServer, and
 * the helpers at the end query its Connection with plain SQL sorted by key, so results compare as
 * arrays. Expected ids, counts and values hold only for the data the feeds return for these URLs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Oracle.DataAccess.Client;
using Xunit;

namespace YtCrawler.Tests
{
    /// <summary>
    /// The crawler master and slave against the feed stand-in and PostgreSQL.
    /// </summary>
    public class CrawlerTests
    {
        /// <summary>
        /// Base of every feed URL in the expected log lines and in the crawl_string checked below;
        /// the strings compare equal only if the crawler requests exactly these addresses.
        /// </summary>
        private const string Api = "http://gdata.youtube.com/feeds/api/";

        /// <summary>
        /// Enables top_rated beside most_recent and adds two categories, so one round reads each
        /// feed whole and then once per category, most_recent first: 2 × (1 + 2) = 6 reads.
        /// </summary>
        [Fact]
        public void MasterPageCrawlsTheEnabledFeedsInOrderUntilStopped()
        {
            using (FormMain form = new FormMain())
            {
                ControlServer server = Helpers.Connect(Helpers.Field<ControlServer>(form, "controlServer"));
                ControlCrawlerConfig config = Helpers.Field<ControlCrawlerConfig>(form, "controlCrawlerConfig");
                config.Settings.CrawlFeedTopRated = true;
                Helpers.Click(config, "toolStripButtonApply");
                ControlCategoriesConfig categories = Helpers.Field<ControlCategoriesConfig>(form, "controlCategoriesConfig");
                categories.Categories.AddRange(new string[] { "Comedy", "Music" });
                Helpers.Click(categories, "toolStripButtonApply");
                ControlCrawlerMaster master = Helpers.Field<ControlCrawlerMaster>(form, "controlCrawlerMaster");
                ListView log = Helpers.Field<ListView>(master, "listViewLog");

                Helpers.Click(master, "toolStripButtonStart");
                // Locked must already be set when the Start click returns, and it must be cleared
                // once the stop is logged.
                Assert.True(server.Locked);
                Helpers.Until(() => Descriptions(log).Count(d => d.StartsWith("Read ")) == 6);
                Helpers.Click(master, "toolStripButtonStop");
                Helpers.Until(() => Descriptions(log).Last() == "Crawler stopped.");
                Assert.False(server.Locked);

                // The new-video counts show stored videos are not counted twice: most_recent adds
                // 3, its category reads add 0, and only 2 of top_rated's 4 entries are new, which
                // gives the five ids checked next.
                Assert.Equal(new string[] {
                    "Read 3 entries, 3 new videos, from " + Api + "standardfeeds/most_recent",
                    "Read 1 entries, 0 new videos, from " + Api + "standardfeeds/most_recent/-/Comedy",
                    "Read 2 entries, 0 new videos, from " + Api + "standardfeeds/most_recent/-/Music",
                    "Read 4 entries, 2 new videos, from " + Api + "standardfeeds/top_rated",
                    "Read 1 entries, 0 new videos, from " + Api + "standardfeeds/top_rated/-/Comedy",
                    "Read 2 entries, 0 new videos, from " + Api + "standardfeeds/top_rated/-/Music" },
                    Descriptions(log).Where(d => d.StartsWith("Read ")));
                Assert.Equal(new string[] { "t1", "t2", "t3", "t4", "t5" }, Videos(server, "id"));

                // Reads back one row whole; numbers come out through GetDecimal, hence 90m and the
                // like, and t4's crawl_string is the top_rated URL because that read stored it.
                OracleCommand select = new OracleCommand("SELECT id, title, author, duration, category, published, views, comments, rating, crawl_master, crawl_type, crawl_slave, crawl_schedule, crawl_string, crawl_errors, crawl_error FROM youtube.videos WHERE id = 't4'", server.Connection);
                OracleDataReader row = select.ExecuteReader();
                Assert.True(row.Read());
                Assert.Equal(new object[] { "t4", "Match", "coach", 90m, "Sports", new DateTime(2008, 5, 4, 10, 0, 0), 4000m, 40m, 2.5m, 1m, 0m, 1m, 1m, Api + "standardfeeds/top_rated", 0m, 0m },
                             new object[] { row.GetString(0), row.GetString(1), row.GetString(2), row.GetDecimal(3), row.GetString(4), row.GetDateTime(5), row.GetDecimal(6), row.GetDecimal(7),
                                            row.GetDecimal(8), row.GetDecimal(9), row.GetDecimal(10), row.GetDecimal(11), row.GetDecimal(12), row.GetString(13), row.GetDecimal(14), row.GetDecimal(15) });
            }
        }

        /// <summary>
        /// A one-second period keeps rounds coming, and Autos is applied while the first round is
        /// still on its categories; that round must end with the old list, and the next must
        /// include Autos.
        /// </summary>
        [Fact]
        public void ACategoryAppliedDuringARoundLeavesItWholeAndIsCrawledByTheNext()
        {
            using (FormMain form = new FormMain())
            {
                Helpers.Connect(Helpers.Field<ControlServer>(form, "controlServer"));
                Helpers.Field<ControlCrawlerConfig>(form, "controlCrawlerConfig").Settings.MasterCrawlPeriod = TimeSpan.FromSeconds(1);
                ControlCategoriesConfig categories = Helpers.Field<ControlCategoriesConfig>(form, "controlCategoriesConfig");
                // Range(100, 100) gives c100 to c199, so the first round makes 1 + 100 = 101 reads
                // and the next, with Autos added, makes 1 + 101 = 102.
                categories.Categories.AddRange(Enumerable.Range(100, 100).Select(i => "c" + i));
                Helpers.Click(categories, "toolStripButtonApply");
                ControlCrawlerMaster master = Helpers.Field<ControlCrawlerMaster>(form, "controlCrawlerMaster");
                ListView log = Helpers.Field<ListView>(master, "listViewLog");

                Helpers.Click(master, "toolStripButtonStart");
                Helpers.Until(() => Descriptions(log).Any(d => d.StartsWith("Read ")));
                Helpers.Field<ToolStripTextBox>(categories, "toolStripTextBoxNew").Text = "Autos";
                Helpers.Click(categories, "toolStripButtonAdd");
                Helpers.Click(categories, "toolStripButtonApply");
                // c199 is the last old category, so its absence shows Apply landed mid-round,
                // which is the case under test.
                Assert.DoesNotContain(Descriptions(log), d => d.StartsWith("Read ") && d.EndsWith("/-/c199"));
                Helpers.Until(() => Descriptions(log).Count(d => d.StartsWith("Read ")) >= 101 + 102);
                Helpers.Click(master, "toolStripButtonStop");
                Helpers.Until(() => Descriptions(log).Last() == "Crawler stopped.");

                Assert.DoesNotContain(log.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Error");
                List<string> rows = Descriptions(log).ToList();
                // Each round opens with a Crawling feed row, so reads are counted between the
                // first and second such rows and after the second.
                int first = rows.FindIndex(d => d.StartsWith("Crawling feed: "));
                int second = rows.FindIndex(first + 1, d => d.StartsWith("Crawling feed: "));
                Assert.Equal(101, rows.Skip(first + 1).TakeWhile(d => !d.StartsWith("Crawling feed: ")).Count(d => d.StartsWith("Read ")));
                Assert.Equal(102, rows.Skip(second + 1).TakeWhile(d => !d.StartsWith("Crawling feed: ")).Count(d => d.StartsWith("Read ")));
                // second + 1 holds the whole-feed read, so second + 2 is the first category read
                // of the second round, and it must be Autos.
                Assert.Equal("Read 0 entries, 0 new videos, from " + Api + "standardfeeds/most_recent/-/Autos", rows[second + 2]);
            }
        }

        /// <summary>
        /// With MasterCrawlMax at 2 only two reports arrive, and the second is the whole-feed read,
        /// so the Music category is never queried and only that read's three videos are stored.
        /// </summary>
        [Fact]
        public void MasterCrawlMaxLetsTheRunningQueryEndAndStartsNoOther()
        {
            using (ControlServer server = Helpers.Connect(new ControlServer()))
            {
                CrawlerConfigProperties settings = new CrawlerConfigProperties();
                settings.MasterCrawlMax = 2;

                List<CrawlerMasterUserState> states = Master(server, settings, "standardfeeds/most_recent", "Music");

                Assert.Equal(2, states.Count);
                Assert.Equal("Read 3 entries, 3 new videos, from " + Api + "standardfeeds/most_recent", states[1].Description);
                Assert.Equal(3u, states[1].Count);
                Assert.Equal(new string[] { "t1", "t2", "t3" }, Videos(server, "id"));
            }
        }

        /// <summary>
        /// top_rated gives t1, t3, t4 and t5 here; VideosMax 3 stops the first run after t1, t3 and
        /// t4, which go to slaves 1, 2, 1 in turn, and t4 gets crawl_schedule 2.
        /// </summary>
        [Fact]
        public void NewVideosGoToTheSlavesInTurnWithinTheLimitsAndOnlyOnce()
        {
            using (ControlServer server = Helpers.Connect(new ControlServer()))
            {
                CrawlerConfigProperties settings = new CrawlerConfigProperties();
                settings.MasterSlaves = new List<ushort> { 1, 2 };
                settings.VideosMaxActive = 2;
                settings.VideosMax = 3;

                Assert.Equal("Read 4 entries, 3 new videos, from " + Api + "standardfeeds/top_rated",
                             Master(server, settings, "standardfeeds/top_rated")[1].Description);
                Assert.Equal(new string[] { "t1 1 1", "t3 2 1", "t4 1 2" }, Videos(server, "id || ' ' || crawl_slave || ' ' || crawl_schedule"));

                // The same feed is read again with the limit raised; t1, t3 and t4 are already
                // stored, so only t5 is new, which shows each video is taken once.
                settings.VideosMax = 10;
                Assert.Equal("Read 4 entries, 1 new videos, from " + Api + "standardfeeds/top_rated",
                             Master(server, settings, "standardfeeds/top_rated")[1].Description);
                Assert.Equal(new string[] { "t1", "t3", "t4", "t5" }, Videos(server, "id"));
            }
        }

        /// <summary>
        /// Of the five inserted rows the slave page takes t1, t2 and gone; t3 and t4, inserted with
        /// a 2 where the others have 1, get no snapshot, and their crawl_last is not later than
        /// crawl_first.
        /// </summary>
        [Fact]
        public void SlavePageRecordsASnapshotOfEachActiveVideoOfTheSlave()
        {
            using (FormMain form = new FormMain())
            {
                ControlServer server = Helpers.Connect(Helpers.Field<ControlServer>(form, "controlServer"));
                // Every row gets the same date, so afterwards crawl_last > crawl_first marks
                // exactly the rows the slave visited.
                DateTime first = new DateTime(2026, 1, 1);
                Helpers.InsertVideo(server, "t1", "Music", 0, 1, 1, first);
                Helpers.InsertVideo(server, "t2", "Comedy", 0, 1, 1, first);
                Helpers.InsertVideo(server, "gone", "Music", 7, 1, 1, first);
                Helpers.InsertVideo(server, "t3", "Music", 0, 2, 1, first);
                Helpers.InsertVideo(server, "t4", "Sports", 0, 1, 2, first);
                ControlCrawlerConfig config = Helpers.Field<ControlCrawlerConfig>(form, "controlCrawlerConfig");
                config.Settings.SlaveRetries = 2;
                config.Settings.Parallel = 2;
                ControlCrawlerSlave slave = Helpers.Field<ControlCrawlerSlave>(form, "controlCrawlerSlave");
                ListView log = Helpers.Field<ListView>(slave, "listViewLog");

                Helpers.Click(slave, "toolStripButtonStart");
                Helpers.Until(() => Descriptions(log).Any(d => d.StartsWith("Crawled ")));
                Helpers.Click(slave, "toolStripButtonStop");
                Helpers.Until(() => Descriptions(log).Last() == "Crawler stopped.");
                Assert.False(server.Locked);

                ListViewItem last = log.Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text.StartsWith("Crawled "));
                Assert.Equal(new string[] { "3", "3", "2", "1" }, last.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(3).Select(s => s.Text));
                // With SlaveRetries 2, the snapshot of gone, which the feed server answers with
                // 404, records errors 3, error 404, retries 2 and -1 for views, comments and
                // rating, while its video row keeps views 7.
                Assert.Equal(new string[] { "gone -1 -1 -1 1 3 404 2", "t1 1000 10 4.5 1 0 0 0", "t2 2000 20 3.5 1 0 0 0" },
                             Snapshots(server, "video || ' ' || views || ' ' || comments || ' ' || rating || ' ' || slave || ' ' || errors || ' ' || error || ' ' || retries"));
                Assert.Equal(new string[] { "gone 7 3 404 true", "t1 1000 0 0 true", "t2 2000 0 0 true", "t3 0 0 0 false", "t4 0 0 0 false" },
                             Videos(server, "id || ' ' || views || ' ' || crawl_errors || ' ' || crawl_error || ' ' || (crawl_last > crawl_first)"));
            }
        }

        /// <summary>
        /// Runs CrawlerSlave once without a form; with the category filter set to Music, t2
        /// (Comedy) gets no snapshot.
        /// </summary>
        [Fact]
        public void SlaveFiltersNarrowTheVideosTaken()
        {
            using (ControlServer server = Helpers.Connect(new ControlServer()))
            {
                DateTime first = new DateTime(2026, 1, 1);
                Helpers.InsertVideo(server, "t1", "Music", 0, 1, 1, first);
                Helpers.InsertVideo(server, "t2", "Comedy", 0, 1, 1, first);
                Helpers.InsertVideo(server, "t3", "Music", 0, 1, 1, first);
                CrawlerConfigProperties settings = new CrawlerConfigProperties();
                settings.SlaveFilterCategory = true;
                settings.SlaveFilterCategoryValue = "Music";

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                // Execute runs inside DoWork, so an exception from it reaches RunWorkerCompleted
                // as e.Error, which the handler asserts is null before it sets done for Until.
                worker.DoWork += delegate { new CrawlerSlave(new CrawlerSlaveProperties(server, settings), worker).Execute(); };
                bool done = false;
                worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e) { Assert.Null(e.Error); done = true; };
                worker.RunWorkerAsync();
                Helpers.Until(() => done);

                Assert.Equal(new string[] { "t1", "t3" }, Snapshots(server, "video"));
            }
        }

        /// <summary>
        /// One Execute of a crawler master over one feed and categories; its reports.
        /// </summary>
        private static List<CrawlerMasterUserState> Master(ControlServer server, CrawlerConfigProperties settings, string feed, params string[] categories)
        {
            List<CrawlerMasterUserState> states = new List<CrawlerMasterUserState>();
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            // Keeps each report's UserState in arrival order; Execute itself runs on the calling
            // thread, and the worker only carries the reports.
            worker.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e) { states.Add((CrawlerMasterUserState)e.UserState); };
            List<CrawlerFeed> feeds = new List<CrawlerFeed> { new CrawlerFeed(0, feed, true) };
            using (CrawlerMaster master = new CrawlerMaster(new CrawlerMasterProperties(server, settings, feeds, new List<string>(categories)), worker))
                master.Execute();
            return states;
        }

        private static IEnumerable<string> Descriptions(ListView log)
        {
            // ToList copies the descriptions at call time, so a caller can scan them while the
            // crawler keeps adding rows.
            return log.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToList();
        }

        private static string[] Videos(ControlServer server, string column)
        {
            // column is pasted into the SQL as it stands, so any expression works; ordering by id
            // keeps the arrays comparable across runs.
            return Rows(server, "SELECT " + column + " FROM youtube.videos ORDER BY id");
        }

        private static string[] Snapshots(ControlServer server, string column)
        {
            return Rows(server, "SELECT " + column + " FROM youtube.snapshot ORDER BY video");
        }

        /// <summary>
        /// Reads only the first column and casts it to string, so each expression must yield text,
        /// which is why the tests join numbers with || ' '.
        /// </summary>
        private static string[] Rows(ControlServer server, string sql)
        {
            List<string> rows = new List<string>();
            OracleDataReader reader = new OracleCommand(sql, server.Connection).ExecuteReader();
            while (reader.Read())
                rows.Add(reader.GetString(0));
            return rows.ToArray();
        }
    }
}
