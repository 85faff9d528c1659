/*
 * Drives the statistics, videos and snapshot pages end to end against the test database: each test
 * seeds rows through Helpers, clicks toolbar buttons and reads private fields by reflection. A
 * page used on its own gets Server and Settings and a shown parent form before any read. Each read
 * is awaited by pumping the message loop until the page's own state shows it has finished. The
 * private Read, AddFilter, Headers and Snapshot methods wrap the clicks, waits and raw inserts so
 * that tests can compare plain arrays.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenvoDor;
using Oracle.DataAccess.Client;
using Xunit;

namespace YtCrawler.Tests
{
    /// <summary>
    /// The pages that read the database: crawl statistics, videos and snapshots.
    /// </summary>
    public class DataPageTests
    {
        [Fact]
        public void StatisticsCountTheVideosOverWholeDaysOnARoundAxis()
        {
            using (Form form = new Form())
            using (ControlServer server = Helpers.Connect(new ControlServer()))
            using (ControlCrawlStatistics page = new ControlCrawlStatistics())
            {
                page.Server = server;
                page.Settings = new CrawlerConfigProperties();
                form.Controls.Add(page);
                form.Show();
                Helpers.InsertVideo(server, "a", "Music", 0, 1, 1, new DateTime(2026, 1, 3, 8, 0, 0));
                Helpers.InsertVideo(server, "b", "Music", 0, 1, 1, new DateTime(2026, 1, 1, 10, 0, 0));
                Helpers.InsertVideo(server, "c", "Music", 0, 1, 1, new DateTime(2026, 1, 2, 12, 0, 0));

                // The rows arrive out of order (third day, first day, second day). The expected
                // dataX[0] and the running count 1, 2, 3 in dataY therefore show that points are
                // sorted by crawl_first before they are counted. startDay is midnight of the
                // earliest day, and numDays counts the first to the third day inclusive, giving 3.
                // With a top of 3, the Y axis is expected as 3 steps of 1.
                Read(page);
                Assert.Equal(3, Helpers.Field<int>(page, "dataPoints"));
                Assert.Equal(new DateTime(2026, 1, 1, 10, 0, 0), Helpers.Field<DateTime[]>(page, "dataX")[0]);
                Assert.Equal(new double[] { 1, 2, 3 }, Helpers.Field<double[]>(page, "dataY").Take(3));
                Assert.Equal(new DateTime(2026, 1, 1), Helpers.Field<DateTime>(page, "startDay"));
                Assert.Equal((short)3, Helpers.Field<short>(page, "numDays"));
                Assert.Equal(new double[] { 3, 1, 3 }, new double[] { Helpers.Field<double>(page, "maxY"), Helpers.Field<double>(page, "incY"), Helpers.Field<short>(page, "numY") });

                // More rows than points: the first and the last are kept, the axis steps are round.
                OracleCommand insert = new OracleCommand("INSERT INTO youtube.videos SELECT 'v' || n, title, author, duration, category, published, views, comments, rating, crawl_master, crawl_type, crawl_slave, crawl_schedule, crawl_string, crawl_errors, crawl_error, crawl_first + n * interval '1 minute', crawl_last FROM youtube.videos, generate_series(1, :count) n WHERE id = :id", server.Connection);
                // Copies row c 1497 times, each copy n minutes later than the last, so the table
                // holds 1 + 1 + 1 + 1497 = 1500 rows.
                insert.Parameters.Add("count", OracleDbType.Decimal, 1497m, ParameterDirection.Input);
                insert.Parameters.Add("id", OracleDbType.Varchar2, "c", ParameterDirection.Input);
                insert.ExecuteNonQuery();
                Read(page);
                // With 1500 rows capped to 1001 points, dataY[0] is still 1 and the last point,
                // dataY[1000], is the full 1500. An axis top of 1500 splits into 3 steps of 500.
                Assert.Equal(1001, Helpers.Field<int>(page, "dataPoints"));
                Assert.Equal(new double[] { 1, 1500 }, new double[] { Helpers.Field<double[]>(page, "dataY")[0], Helpers.Field<double[]>(page, "dataY")[1000] });
                Assert.Equal(new double[] { 1500, 500, 3 }, new double[] { Helpers.Field<double>(page, "maxY"), Helpers.Field<double>(page, "incY"), Helpers.Field<short>(page, "numY") });

                Helpers.Execute(server, "DELETE FROM youtube.videos");
                Read(page);
                // After the table is emptied, the read is expected to leave dataPoints at -3
                // rather than 0.
                Assert.Equal(-3, Helpers.Field<int>(page, "dataPoints"));

                // Placed lower in its parent, the page still paints the whole of itself.
                page.Location = new Point(0, 200);
                // The bitmap is the size of the page. OnPaint is looked up on Control but invoked
                // on the page, so reflection's virtual dispatch runs the page's override. Pixel y
                // = 100 lies inside the page but above its 200 offset in the form, so it shows the
                // fill colour when painting uses the page's own coordinates.
                using (Bitmap bitmap = new Bitmap(page.Width, page.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                        typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { new PaintEventArgs(graphics, page.ClientRectangle) });
                    Assert.Equal(Color.FromArgb(32, 32, 32).ToArgb(), bitmap.GetPixel(page.Width / 2, 100).ToArgb());
                }
            }
        }

        [Fact]
        public void VideosReadTheRowsThatMatchEveryFilter()
        {
            using (Form form = new Form())
            using (ControlServer server = Helpers.Connect(new ControlServer()))
            using (ControlDataVideos page = new ControlDataVideos())
            {
                page.Server = server;
                page.Settings = new CrawlerConfigProperties();
                form.Controls.Add(page);
                form.Show();
                DateTime first = new DateTime(2026, 1, 1);
                Helpers.InsertVideo(server, "t1", "Music", 1000, 1, 1, first);
                Helpers.InsertVideo(server, "t2", "Comedy", 2000, 1, 1, first);
                Helpers.InsertVideo(server, "t3", "Music", 3000, 1, 1, first);
                Helpers.InsertVideo(server, "t4", "Music", 500, 1, 1, first);

                // Filter 1 with Music drops t2 (Comedy). Filter 4 with condition 1 and 900 drops
                // t4 (500 views). Both filters must therefore apply together to leave t1 and t3.
                AddFilter(page, 1, 0, "Music");
                AddFilter(page, 4, 1, "900");
                Assert.Equal(new string[] { "t1", "t3" }, Read(page));
                DataGridView grid = Helpers.Field<DataGridView>(page, "dataGridView");
                // Selecting grid row 1 is expected to load t3 into the property grid as a
                // DataVideoProperties, so the grid selection drives PropertyGrid.SelectedObject.
                grid.Rows[1].Selected = true;
                Assert.Equal("t3", ((DataVideoProperties)Helpers.Field<PropertyGrid>(page, "propertyGrid").SelectedObject).Id);

                Helpers.Click(page, "toolStripButtonClearFilters");
                // Once the filters are cleared, the same read returns all four rows.
                Assert.Equal(new string[] { "t1", "t2", "t3", "t4" }, Read(page));
            }
        }

        [Fact]
        public void ViewSnapshotsShowsTheSnapshotsOfTheSelectedVideo()
        {
            using (FormMain form = new FormMain())
            {
                form.Show();
                // The main window's own controlServer is connected, so its videos and snapshot
                // pages work over that connection.
                ControlServer server = Helpers.Connect(Helpers.Field<ControlServer>(form, "controlServer"));
                DateTime first = new DateTime(2026, 1, 1);
                Helpers.InsertVideo(server, "t1", "Music", 1000, 1, 1, first);
                Helpers.InsertVideo(server, "t2", "Music", 2000, 1, 1, first);
                // t1's snapshots are inserted latest first, and t2 gets one with 900 views. The
                // two expected rows, in time order, show that the page both keeps only the
                // selected video and sorts by timestamp.
                Snapshot(server, "t1", first.AddDays(2), 300);
                Snapshot(server, "t1", first.AddDays(1), 200);
                Snapshot(server, "t2", first.AddDays(1), 900);
                ControlDataVideos videos = Helpers.Field<ControlDataVideos>(form, "controlDataVideos");
                ControlDataSnapshot snapshots = Helpers.Field<ControlDataSnapshot>(form, "controlDataSnapshot");
                DataGridView grid = Helpers.Field<DataGridView>(snapshots, "dataGridView");

                string[] ids = Read(videos);
                // The row index comes from the sorted array that Read returns, so this picks t1 as
                // long as the grid lists rows in that order.
                Helpers.Field<DataGridView>(videos, "dataGridView").Rows[Array.IndexOf(ids, "t1")].Selected = true;
                Helpers.Click(videos, "toolStripButtonSnapshots");
                // The snapshot page reads through its BackgroundWorker field, so the wait pumps
                // messages until the grid holds two rows and the worker is idle.
                Helpers.Until(() => grid.Rows.Count == 2 && !Helpers.Field<System.ComponentModel.BackgroundWorker>(snapshots, "backgroundWorker").IsBusy);

                Assert.Equal("Snapshots", Helpers.Field<ContentPanel>(form, "contentPanel").Title);
                Assert.Equal(new string[] { "Timestamp", "Video", "Views", "Comments", "Rating", "Slave", "Errors", "Error", "Retries" },
                             Headers(grid));
                // Views come back as decimal, so the expected values use decimal literals; a boxed
                // int 200 would not compare equal.
                Assert.Equal(new object[] { first.AddDays(1), "t1", 200m }, new object[] { grid.Rows[0].Cells[0].Value, grid.Rows[0].Cells[1].Value, grid.Rows[0].Cells[2].Value });
                Assert.Equal(300m, grid.Rows[1].Cells[2].Value);
            }
        }

        /// <summary>
        /// Clicks Read and waits until the Read button is enabled again, which is taken as the end
        /// of the read. This relies on the button being disabled while the read runs; otherwise
        /// Until returns at once.
        /// </summary>
        private static void Read(ControlCrawlStatistics page)
        {
            Helpers.Click(page, "toolStripButtonRead");
            Helpers.Until(() => Helpers.Field<ToolStripButton>(page, "toolStripButtonRead").Enabled);
        }

        /// <summary>
        /// Uses the same wait, then collects cell 0 of each row as the video id and sorts the ids,
        /// so callers compare ordered arrays whatever order the query returned.
        /// </summary>
        private static string[] Read(ControlDataVideos page)
        {
            Helpers.Click(page, "toolStripButtonRead");
            Helpers.Until(() => Helpers.Field<ToolStripButton>(page, "toolStripButtonRead").Enabled);
            DataGridView grid = Helpers.Field<DataGridView>(page, "dataGridView");
            string[] ids = new string[grid.Rows.Count];
            for (int i = 0; i < ids.Length; i++)
                ids[i] = (string)grid.Rows[i].Cells[0].Value;
            Array.Sort(ids);
            return ids;
        }

        /// <summary>
        /// filter and condition are SelectedIndex positions in the two combo boxes, not values. The
        /// filter is added only on the Add click, so several calls stack filters.
        /// </summary>
        private static void AddFilter(ControlDataVideos page, int filter, int condition, string value)
        {
            Helpers.Field<ToolStripComboBox>(page, "toolStripComboBoxFilter").SelectedIndex = filter;
            Helpers.Field<ToolStripComboBox>(page, "toolStripComboBoxFilterCondition").SelectedIndex = condition;
            Helpers.Field<ToolStripTextBox>(page, "toolStripTextBoxFilterValue").Text = value;
            Helpers.Click(page, "toolStripButtonAddFilter");
        }

        private static string[] Headers(DataGridView grid)
        {
            string[] headers = new string[grid.Columns.Count];
            for (int i = 0; i < headers.Length; i++)
                headers[i] = grid.Columns[i].HeaderText;
            return headers;
        }

        /// <summary>
        /// Inserts one snapshot row for the given video, timestamp and view count; the other six
        /// columns get fixed values.
        /// </summary>
        private static void Snapshot(ControlServer server, string video, DateTime timestamp, decimal views)
        {
            OracleCommand insert = new OracleCommand("INSERT INTO youtube.snapshot VALUES (:timestamp, :video, :views, 1, 2.5, 1, 0, 0, 0)", server.Connection);
            insert.Parameters.Add("timestamp", OracleDbType.Date, timestamp, ParameterDirection.Input);
            insert.Parameters.Add("video", OracleDbType.Varchar2, video, ParameterDirection.Input);
            insert.Parameters.Add("views", OracleDbType.Decimal, views, ParameterDirection.Input);
            insert.ExecuteNonQuery();
        }
    }
}
