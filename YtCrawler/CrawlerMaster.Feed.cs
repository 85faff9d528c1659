/*
 * Adds new videos from one feed to the videos table. CrawlFeedUri first reads up to videos.Length
 * entries into the videos array field and counts them in videoCount. It then checks each entry
 * against the table with Count, skipping ids already present and stopping once VideosMax rows are
 * held. Each new row goes to the next slave in turn from MasterSlaves, and gets the default
 * schedule while fewer than VideosMaxActive videos are active, otherwise Inactive. The outcome or
 * the error is reported to the worker together with the running videoCount.
 */
using System;
using System.Data;
using Google.GData.Client;
using Google.YouTube;
using Oracle.DataAccess.Client;

namespace YtCrawler
{
   public partial class CrawlerMaster
   {
      /// <summary>
      /// Position in MasterSlaves of the slave that gets the next new video, so that the new videos
      /// go to the slaves in turn.
      /// </summary>
      private int nextSlave;

      /// <summary>
      /// Reads the feed at uri, page after page, into videos, then inserts each video that the
      /// videos table does not hold yet, while the table holds fewer than VideosMax videos. The
      /// result, or the error, is reported through the worker.
      /// </summary>
      private void CrawlFeedUri(string uri)
      {
         CrawlerConfigProperties settings = properties.Settings;
         // entries is how many array slots this call filled. Only those are inserted, so slots
         // beyond it left by an earlier feed are ignored.
         uint entries = 0;
         uint added = 0;

         try
         {
            foreach (Video video in ytRequest.GetVideoFeed(new Uri(uri)).Entries)
            {
               videos[entries++] = video;
               videoCount++;
               // The check comes after storing, so a full array holds exactly videos.Length
               // entries. Cancellation stops the reading, but the entries read so far are still
               // inserted.
               if (entries == videos.Length || worker.CancellationPending)
                  break;
            }

            // held and active are counted once here and then kept up by the loop, not queried
            // again for each video.
            uint held = Count("", OracleDbType.Decimal, null);
            uint active = Count(" WHERE crawl_schedule = :value", OracleDbType.Decimal, (decimal)CrawlerScheduleType.Active);
            DateTime now = DateTime.Now;

            // For example, with VideosMax 100 and 98 videos held, at most two new videos are
            // inserted; ids skipped as already present do not count toward that.
            for (uint i = 0; i < entries && held < settings.VideosMax; i++)
            {
               Video video = videos[i];
               if (0 != Count(" WHERE id = :value", OracleDbType.Varchar2, video.VideoId))
                  continue;

               // With VideosMaxActive 10 and 9 active, this video gets the default schedule.
               // active rises to 10 only if that schedule is Active, and then the next new video
               // is Inactive.
               CrawlerScheduleType schedule = (active < settings.VideosMaxActive) ? settings.MasterDefaultSchedule : CrawlerScheduleType.Inactive;
               ushort slave = settings.MasterSlaves[nextSlave];
               // nextSlave is a field, so the turn carries over from one feed to the next. With
               // three slaves and nextSlave 2, this video goes to MasterSlaves[2] and the next one
               // to MasterSlaves[0].
               nextSlave = (nextSlave + 1) % settings.MasterSlaves.Count;

               OracleCommand insert = new OracleCommand("INSERT INTO " + settings.DbTableVideos + " (id, title, author, duration, category, published, views, comments, rating, crawl_master, crawl_type, crawl_slave, crawl_schedule, crawl_string, crawl_errors, crawl_error, crawl_first, crawl_last)" +
                  " VALUES (:id, :title, :author, :duration, :category, :published, :views, :comments, :rating, :crawl_master, :crawl_type, :crawl_slave, :crawl_schedule, :crawl_string, :crawl_errors, :crawl_error, :crawl_first, :crawl_last)",
                  properties.Server.Connection);
               insert.Parameters.Add("id", OracleDbType.Varchar2, video.VideoId, ParameterDirection.Input);
               insert.Parameters.Add("title", OracleDbType.Varchar2, video.Title, ParameterDirection.Input);
               insert.Parameters.Add("author", OracleDbType.Varchar2, video.Author, ParameterDirection.Input);
               insert.Parameters.Add("duration", OracleDbType.Decimal, (decimal)video.Duration, ParameterDirection.Input);
               insert.Parameters.Add("category", OracleDbType.Varchar2, video.Category, ParameterDirection.Input);
               insert.Parameters.Add("published", OracleDbType.Date, video.Published, ParameterDirection.Input);
               insert.Parameters.Add("views", OracleDbType.Decimal, (decimal)video.Statistics.ViewCount, ParameterDirection.Input);
               insert.Parameters.Add("comments", OracleDbType.Decimal, (decimal)video.CommentCount, ParameterDirection.Input);
               insert.Parameters.Add("rating", OracleDbType.Decimal, (decimal)video.Rating.Average, ParameterDirection.Input);
               insert.Parameters.Add("crawl_master", OracleDbType.Decimal, (decimal)settings.MasterId, ParameterDirection.Input);
               insert.Parameters.Add("crawl_type", OracleDbType.Decimal, (decimal)CrawlingType.CRAWL_TYPE_FEED, ParameterDirection.Input);
               insert.Parameters.Add("crawl_slave", OracleDbType.Decimal, (decimal)slave, ParameterDirection.Input);
               insert.Parameters.Add("crawl_schedule", OracleDbType.Decimal, (decimal)schedule, ParameterDirection.Input);
               insert.Parameters.Add("crawl_string", OracleDbType.Varchar2, uri, ParameterDirection.Input);
               insert.Parameters.Add("crawl_errors", OracleDbType.Decimal, 0m, ParameterDirection.Input);
               insert.Parameters.Add("crawl_error", OracleDbType.Decimal, 0m, ParameterDirection.Input);
               // crawl_first and crawl_last both take the one time read before the loop, for every
               // video added in this call.
               insert.Parameters.Add("crawl_first", OracleDbType.Date, now, ParameterDirection.Input);
               insert.Parameters.Add("crawl_last", OracleDbType.Date, now, ParameterDirection.Input);
               insert.ExecuteNonQuery();
               insert.Dispose();

               held++;
               added++;
               if (CrawlerScheduleType.Active == schedule)
                  active++;
            }

            worker.ReportProgress(0,
               new CrawlerMasterUserState(0, "Read " + entries + " entries, " + added + " new videos, from " + uri, videoCount)
            );
         }
         catch (Exception e)
         {
            // Rows inserted before the failure stay in the table. The report carries the message
            // with the uri after it, with type 2 instead of 0.
            worker.ReportProgress(0,
               new CrawlerMasterUserState(2, e.Message + " (" + uri + ")", videoCount)
            );
         }
      }

      /// <summary>
      /// The number of videos in the videos table that meet condition, whose value, if any, is
      /// bound as :value.
      /// </summary>
      private uint Count(string condition, OracleDbType type, object value)
      {
         OracleCommand count = new OracleCommand("SELECT COUNT(*) FROM " + properties.Settings.DbTableVideos + condition, properties.Server.Connection);
         // With a null value no parameter is bound, so the condition must then contain no :value,
         // as in the total count.
         if (value != null)
            count.Parameters.Add("value", type, value, ParameterDirection.Input);
         // Convert.ToUInt32 turns the numeric value that COUNT(*) returns into the result.
         uint result = Convert.ToUInt32(count.ExecuteScalar());
         count.Dispose();
         return result;
      }
   }
}
