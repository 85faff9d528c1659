/*
 * Crawls YouTube statistics for one slave's videos, which are listed in an Oracle table, and
 * writes the results back. Execute loads the matching video ids and splits the list into
 * contiguous ranges, starting one BackgroundWorker per range to run CrawlThread. It then polls
 * every 100 ms, passing on cancellation and reporting progress until ThreadCompleted has counted
 * every worker. Only after that does it call Record for each attempted entry, so all database
 * writes run on the thread that called Execute. The worker threads share the entry list and the
 * tallies, and update the tallies under a lock on the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Xml.Serialization;
using Google.GData.YouTube;
using System.ComponentModel;
using Google.GData.Client;
using Google.YouTube;
using Oracle.DataAccess.Client;

namespace YtCrawler
{
    /// <summary>
    /// Holds the video list, the crawl tallies and the worker-completion count for one slave.
    /// Dispose releases nothing.
    /// </summary>
    public class CrawlerSlave : IDisposable
    {
        /// <summary>
        /// Supplies the settings and the open database connection used by every query.
        /// </summary>
        private CrawlerSlaveProperties properties;
        /// <summary>
        /// The caller's worker: Execute watches its cancellation flag and reports progress through
        /// it.
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// Filled by Execute. Each thread writes only the entries in its own range, and the list
        /// object also serves as the lock for the tallies below.
        /// </summary>
        private List<CrawlerSlaveEntry> videos;
        /// <summary>
        /// CrawlThread raises these only inside lock(this.videos), and each rise of videosCrawled
        /// comes with a rise of either videosSuccess or videosFail. The polling loop in Execute
        /// reads them.
        /// </summary>
        private uint videosCrawled;
        private uint videosSuccess;
        private uint videosFail;
        
        /// <summary>
        /// One worker per range; threadsCompleted climbs to threadsCount as they finish, which ends
        /// the wait in Execute.
        /// </summary>
        private BackgroundWorker[] threads;
        private uint threadsCount;
        private uint threadsCompleted;

        public CrawlerSlave(CrawlerSlaveProperties properties, BackgroundWorker worker)
        {
            this.properties = properties;
            this.worker = worker;
        }

        /// <summary>
        /// Crawls the statistics of the slave's active videos in at most Settings.Parallel threads,
        /// then records a snapshot of each video crawled and updates the video. Progress and the
        /// totals are reported through the worker.
        /// </summary>
        public void Execute()
        {
            CrawlerConfigProperties settings = this.properties.Settings;
            OracleCommand command = null;
            OracleDataReader reader = null;
            uint reported = UInt32.MaxValue;

            // The slave's active videos, narrowed by each filter that is switched on.
            command = new OracleCommand("SELECT id FROM " + settings.DbTableVideos + " WHERE crawl_slave = :slave AND crawl_schedule = :schedule", this.properties.Server.Connection);
            // ODP.NET binds by position unless BindByName is set, so each Add must follow the
            // order in which its placeholder appears in the text, including the placeholders
            // appended by the filters below.
            command.Parameters.Add("slave", OracleDbType.Decimal, (decimal)settings.SlaveId, ParameterDirection.Input);
            command.Parameters.Add("schedule", OracleDbType.Decimal, (decimal)CrawlerScheduleType.Active, ParameterDirection.Input);
            if (settings.SlaveFilterCategory)
            {
                command.CommandText += " AND category = :category";
                command.Parameters.Add("category", OracleDbType.Varchar2, settings.SlaveFilterCategoryValue, ParameterDirection.Input);
            }
            if (settings.SlaveFilterMaster)
            {
                command.CommandText += " AND crawl_master = :master";
                command.Parameters.Add("master", OracleDbType.Decimal, (decimal)settings.SlaveFilterMasterValue, ParameterDirection.Input);
            }
            if (settings.SlaveFilterPublished)
            {
                // Newer keeps videos published after the configured date; any other comparator
                // keeps those published before it.
                command.CommandText += (CrawlerAgeComparatorType.Newer == settings.SlaveFilterPublishedComp) ? " AND published > :published" : " AND published < :published";
                command.Parameters.Add("published", OracleDbType.Date, settings.SlaveFilterPublishedValue, ParameterDirection.Input);
            }
            if (settings.SlaveFilterCrawlingType)
            {
                command.CommandText += " AND crawl_type = :type";
                command.Parameters.Add("type", OracleDbType.Decimal, (decimal)settings.SlaveFilterCrawlingTypeValue, ParameterDirection.Input);
            }
            if (settings.SlaveFilterCrawlingString)
            {
                command.CommandText += " AND crawl_string = :crawl_string";
                command.Parameters.Add("crawl_string", OracleDbType.Varchar2, settings.SlaveFilterCrawlingStringValue, ParameterDirection.Input);
            }

            this.videos = new List<CrawlerSlaveEntry>();
            reader = command.ExecuteReader();
            while (reader.Read())
                this.videos.Add(new CrawlerSlaveEntry(reader.GetString(0)));
            reader.Dispose();
            command.Dispose();

            // Each thread takes a contiguous share of the list.
            this.threadsCount = Math.Min(settings.Parallel, (uint)this.videos.Count);
            this.threads = new BackgroundWorker[this.threadsCount];
            for (uint i = 0; i < this.threadsCount; i++)
            {
                // The long cast keeps i times Count from overflowing. With 10 videos and 3 threads
                // the ranges are 0..2, 3..5 and 6..9. Because threadsCount never exceeds Count, no
                // range is empty.
                uint first = (uint)((long)i * this.videos.Count / this.threadsCount);
                uint last = (uint)((long)(i + 1) * this.videos.Count / this.threadsCount) - 1;

                this.threads[i] = new BackgroundWorker();
                // Required for the CancelAsync calls below.
                this.threads[i].WorkerSupportsCancellation = true;
                this.threads[i].DoWork += new DoWorkEventHandler(this.CrawlThread);
                this.threads[i].RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ThreadCompleted);
                // Each worker gets the shared list, its bounds and its own BackgroundWorker, so it
                // can read its own cancellation flag.
                this.threads[i].RunWorkerAsync(new CrawlerSlaveThreadProperties(this.videos, first, last, this.properties, this.threads[i]));
            }

            // Polls rather than blocks, and ends once ThreadCompleted has run for every worker.
            while (this.threadsCompleted < this.threadsCount)
            {
                // While cancellation is pending, every pass asks every worker to stop; a worker
                // stops only after its current video.
                if (this.worker.CancellationPending)
                {
                    foreach (BackgroundWorker thread in this.threads)
                        thread.CancelAsync();
                }
                // reported starts at UInt32.MaxValue so the first pass reports even when nothing
                // has been crawled yet. Later passes report only when the count has changed.
                if (reported != this.videosCrawled)
                {
                    reported = this.videosCrawled;
                    this.worker.ReportProgress(0, new CrawlerSlaveUserState(3, "Crawling the videos of slave " + settings.SlaveId, (uint)this.videos.Count, this.videosCrawled, this.videosSuccess, this.videosFail));
                }
                Thread.Sleep(100);
            }

            // A video that no thread reached, when the crawl was stopped, is not recorded.
            foreach (CrawlerSlaveEntry entry in this.videos)
            {
                // A video whose attempts all failed still gets a snapshot carrying its error
                // counts.
                if (entry.Done || entry.Errors > 0)
                    this.Record(entry);
            }

            // Sent only after every snapshot has been written.
            this.worker.ReportProgress(0, new CrawlerSlaveUserState(0, "Crawled the videos of slave " + settings.SlaveId, (uint)this.videos.Count, this.videosCrawled, this.videosSuccess, this.videosFail));
        }

        /// <summary>
        /// One thread: fetches the statistics of each video of its share, trying again after an
        /// error at most Settings.SlaveRetries more times.
        /// </summary>
        private void CrawlThread(object sender, DoWorkEventArgs e)
        {
            CrawlerSlaveThreadProperties share = e.Argument as CrawlerSlaveThreadProperties;
            CrawlerConfigProperties settings = share.Slave.Settings;
            // One request object per thread, built from the configured application name, client
            // name and key.
            YouTubeRequest request = new YouTubeRequest(new YouTubeRequestSettings(settings.AppName, settings.ClientName, settings.ApiKey));

            // Cancellation is checked only here, between videos, so a video already started
            // finishes all its attempts.
            for (uint i = share.First; i <= share.Last && !share.Thread.CancellationPending; i++)
            {
                CrawlerSlaveEntry entry = share.Videos[(int)i];
                // Makes up to SlaveRetries + 1 attempts and stops at the first success. For
                // example, with SlaveRetries 2, the sequence fail, fail, success gives Errors 2,
                // Retries 2 and Done true.
                for (int attempt = 0; attempt <= settings.SlaveRetries && !entry.Done; attempt++)
                {
                    if (attempt > 0)
                        entry.Retries++;
                    try
                    {
                        Video video = request.Retrieve(new Uri("http://gdata.youtube.com/feeds/api/videos/" + entry.Id));
                        // An exception from the fetch or from reading any of these values falls to
                        // the catch as a failed attempt. Done is set last, so a partial read
                        // leaves it false.
                        entry.Views = video.Statistics.ViewCount;
                        entry.Comments = video.CommentCount;
                        entry.Rating = video.Rating.Average;
                        entry.Time = DateTime.Now;
                        entry.Done = true;
                    }
                    catch (Exception exception)
                    {
                        // The HTTP status where the server answered, else -1.
                        GDataRequestException requestException = exception as GDataRequestException;
                        entry.Errors++;
                        // A later success does not clear Error, so a Done entry can still carry
                        // the status of its last failure.
                        entry.Error = (null == requestException) ? -1 : requestException.StatusCode;
                    }
                }

                // Several threads raise the tallies at once, so each update holds the shared
                // list's lock.
                lock (this.videos)
                {
                    this.videosCrawled++;
                    if (entry.Done)
                        this.videosSuccess++;
                    else
                        this.videosFail++;
                }
            }
        }

        /// <summary>
        /// Records the snapshot of one video and updates the video.
        /// </summary>
        private void Record(CrawlerSlaveEntry entry)
        {
            CrawlerConfigProperties settings = this.properties.Settings;
            DateTime now = DateTime.Now;
            OracleCommand command = null;

            // Every recorded entry gets a snapshot row, whether or not it succeeded; views,
            // comments and rating take whatever the entry holds.
            command = new OracleCommand("INSERT INTO " + settings.DbTableSnapshot + " (timestamp, video, views, comments, rating, slave, errors, error, retries)" +
                                        " VALUES (:timestamp, :video, :views, :comments, :rating, :slave, :errors, :error, :retries)", this.properties.Server.Connection);
            // The time of the successful fetch, otherwise the time of recording.
            command.Parameters.Add("timestamp", OracleDbType.Date, entry.Done ? entry.Time : now, ParameterDirection.Input);
            command.Parameters.Add("video", OracleDbType.Varchar2, entry.Id, ParameterDirection.Input);
            command.Parameters.Add("views", OracleDbType.Decimal, (decimal)entry.Views, ParameterDirection.Input);
            command.Parameters.Add("comments", OracleDbType.Decimal, (decimal)entry.Comments, ParameterDirection.Input);
            command.Parameters.Add("rating", OracleDbType.Decimal, (decimal)entry.Rating, ParameterDirection.Input);
            command.Parameters.Add("slave", OracleDbType.Decimal, (decimal)settings.SlaveId, ParameterDirection.Input);
            command.Parameters.Add("errors", OracleDbType.Decimal, (decimal)entry.Errors, ParameterDirection.Input);
            command.Parameters.Add("error", OracleDbType.Decimal, (decimal)entry.Error, ParameterDirection.Input);
            command.Parameters.Add("retries", OracleDbType.Decimal, (decimal)entry.Retries, ParameterDirection.Input);
            command.ExecuteNonQuery();
            command.Dispose();

            // The statistics only where they were fetched.
            command = new OracleCommand("UPDATE " + settings.DbTableVideos + " SET " +
                                        (entry.Done ? "views = :views, comments = :comments, rating = :rating, " : "") +
                                        "crawl_last = :crawl_last, crawl_errors = crawl_errors + :errors, crawl_error = :error WHERE id = :id", this.properties.Server.Connection);
            // These three parameters are added only when their placeholders lead the SET list,
            // which keeps positional binding in step with the text.
            if (entry.Done)
            {
                command.Parameters.Add("views", OracleDbType.Decimal, (decimal)entry.Views, ParameterDirection.Input);
                command.Parameters.Add("comments", OracleDbType.Decimal, (decimal)entry.Comments, ParameterDirection.Input);
                command.Parameters.Add("rating", OracleDbType.Decimal, (decimal)entry.Rating, ParameterDirection.Input);
            }
            // crawl_last is the recording time even when the fetch failed. crawl_errors adds up
            // across runs, while crawl_error is overwritten each time.
            command.Parameters.Add("crawl_last", OracleDbType.Date, now, ParameterDirection.Input);
            command.Parameters.Add("errors", OracleDbType.Decimal, (decimal)entry.Errors, ParameterDirection.Input);
            command.Parameters.Add("error", OracleDbType.Decimal, (decimal)entry.Error, ParameterDirection.Input);
            command.Parameters.Add("id", OracleDbType.Varchar2, entry.Id, ParameterDirection.Input);
            command.ExecuteNonQuery();
            command.Dispose();
        }

        /// <summary>
        /// Counts every finished worker, since RunWorkerCompleted is raised on success, failure or
        /// cancellation alike. Workers that end together raise it on several threads at once.
        /// </summary>
        private void ThreadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Execute's wait loop compares this counter with threadsCount to decide when every
            // range is finished.
            lock (this.threads)
                this.threadsCompleted++;
        }

        protected virtual void Dispose(bool disposing)
        {
            // The connection used by this class comes from properties.Server and is not closed
            // here.
            if (disposing)
            {
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            
            // Tells the runtime that no finalization is needed once Dispose has run.
            GC.SuppressFinalize(this);
        }
    }
}
