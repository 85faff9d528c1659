using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Google.GData.Client;
using Google.GData.YouTube;
using Google.GData.Extensions;
using FenvoDor;
using Google.YouTube;



namespace YtCrawler
{
   /// <summary>
   /// One entry of the configured feed list. Index and Uri are fixed at construction, while Enabled
   /// can be switched afterwards to skip the feed.
   /// </summary>
   public class CrawlerFeed : IDisposable
   {
      //variables
      private ushort index;
      private string uri;
      private bool enabled;
        

      //constructor
      public CrawlerFeed(ushort index, string uri, bool enabled)
      {
         this.index = index;
         this.uri = uri;
         this.enabled = enabled;
      }

      #region Class Properties

      public ushort Index
      {
         get { return index; }
      }

      public string Uri
      {
          get { return uri; }
      }

      public bool Enabled
      {
         get { return enabled; }
         set { enabled = value; }
      }

        #endregion Class Properties

      #region "IDisposable implementation"

      // Implement IDisposable.
      // Do not make this method virtual.
      // A derived class should not be able to override this method.
      public void Dispose()
      {
         Dispose(true);
         // This object will be cleaned up by the Dispose method.
         // Therefore, you should call GC.SupressFinalize to
         // take this object off the finalization queue
         // and prevent finalization code for this object
         // from executing a second time.
         GC.SuppressFinalize(this);
      }

      // Dispose(bool disposing) executes in two distinct scenarios.
      // If disposing equals true, the method has been called directly
      // or indirectly by a user's code. Managed and unmanaged resources
      // can be disposed.
      // If disposing equals false, the method has been called by the
      // runtime from inside the finalizer and you should not reference
      // other objects. Only unmanaged resources can be disposed.
      protected virtual void Dispose(bool disposing)
      {
         if (disposing)
         {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
         }
      }

      #endregion "IDisposable implementation"

   }//end class CrawlerFeed


   /// <summary>
   /// This stores the caller's list references, not copies, so later changes to those lists are
   /// seen by the crawler.
   /// </summary>
   public class CrawlerMasterProperties : IDisposable
   {
      private ControlServer server;
      private CrawlerConfigProperties settings;
      private List<CrawlerFeed> feeds;
      private List<string> categories;

      //constructor
      public CrawlerMasterProperties(ControlServer server, CrawlerConfigProperties settings, List<CrawlerFeed> feeds, List<string> categories)
      {
         this.server = server;
         this.settings = settings;
         this.feeds = feeds;
         this.categories = categories;
      }


      #region Class Properties

      public ControlServer Server
      {
         get { return server; }
      }

      public CrawlerConfigProperties Settings
      {
         get { return settings; }
      }

      public List<CrawlerFeed> Feeds
      {
         get { return feeds; }
      }

      public List<string> Categories
      {
         get { return categories; }
      }

      #endregion Class Properties


      #region "IDisposable implementation"

      // Implement IDisposable.
      // Do not make this method virtual.
      // A derived class should not be able to override this method.
      public void Dispose()
      {
         Dispose(true);
         // This object will be cleaned up by the Dispose method.
         // Therefore, you should call GC.SupressFinalize to
         // take this object off the finalization queue
         // and prevent finalization code for this object
         // from executing a second time.
         GC.SuppressFinalize(this);
      }

      // Dispose(bool disposing) executes in two distinct scenarios.
      // If disposing equals true, the method has been called directly
      // or indirectly by a user's code. Managed and unmanaged resources
      // can be disposed.
      // If disposing equals false, the method has been called by the
      // runtime from inside the finalizer and you should not reference
      // other objects. Only unmanaged resources can be disposed.
      protected virtual void Dispose(bool disposing)
      {
         if (disposing)
         {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
         }
      }

      #endregion "IDisposable implementation"

   }//end class CrawlerMasterProperties


   public partial class CrawlerMaster : IDisposable
   {
      private CrawlerMasterProperties properties;
      private System.ComponentModel.BackgroundWorker worker;

      private YouTubeRequestSettings ytSettings;
      private YouTubeRequest ytRequest;

      private Video[] videos;
      /// <summary>
      /// This is not reset in Execute, so a second Execute on the same instance starts from the
      /// count left by the first.
      /// </summary>
      private uint videoCount;

      public CrawlerMaster(CrawlerMasterProperties properties, System.ComponentModel.BackgroundWorker worker)
      {
         this.properties = properties;
         this.worker = worker;

         videos = new Video[1000]; //the maximum number of a Feed's entries is 1000 in youtube
         videoCount = 0;
      }

      public void Execute()
      {
         // A new request and new settings are built on every Execute and released at its end.
         ytSettings = new YouTubeRequestSettings(properties.Settings.AppName, properties.Settings.ClientName, properties.Settings.ApiKey);
         ytRequest = new YouTubeRequest(ytSettings);

         //feed crawling
         foreach (CrawlerFeed feed in properties.Feeds)
         {
            // Disabled feeds are skipped without any progress report.
            if (feed.Enabled)
            {
               // The reported percentage is always 0. The user state carries the status code, the
               // message and the current count instead.
               worker.ReportProgress(0,
                  new CrawlerMasterUserState(3, "Crawling feed: " + feed.Uri, videoCount)
               );

               CrawlFeed(feed);
            }
         }

         //clean-up
         IDisposable disposableSettings = ytSettings as IDisposable;
         // The "as" checks let the clean-up work whether or not these GData types implement
         // IDisposable.
         if (disposableSettings != null)
         {
            disposableSettings.Dispose();
         }
         IDisposable disposableRequest = ytRequest as IDisposable;
         if (disposableRequest != null)
         {
            disposableRequest.Dispose();
         }

      }


      /// <summary>
      /// This is the running total across all feeds and queries, compared against MasterCrawlMax.
      /// </summary>
      public uint VideoCount
      {
         get { return videoCount; }
      }


      private void CrawlFeed(CrawlerFeed feed)
      {
         // feed.Uri holds only the path below the fixed API root. The plain feed is crawled only
         // when CrawlBase is set, but the category queries below run whether or not it is.
         string feedUri = "http://gdata.youtube.com/feeds/api/" + feed.Uri;

         //crawling the Base thing
         if (properties.Settings.CrawlBase && videoCount < properties.Settings.MasterCrawlMax && !worker.CancellationPending)
         {
            //feed crawl
            CrawlFeedUri(feedUri);
         }


         //cource different queries so we can diversify the entries coming from a category/feed
         foreach (string category in properties.Categories)
         {
            // The limit and cancellation are checked only before each query starts. A query
            // already running is not cut short here, so videoCount can end above MasterCrawlMax.
            if (videoCount < properties.Settings.MasterCrawlMax && !worker.CancellationPending)
            {
               // "/-/" is the GData category filter segment. For example, the category "Music"
               // gives feedUri + "/-/Music".
               string queryUri = feedUri + "/-/" + category;

               //feed crawl
               CrawlFeedUri(queryUri);
            }
         }

      }



      #region "IDisposable implementation"

      // Implement IDisposable.
      // Do not make this method virtual.
      // A derived class should not be able to override this method.
      public void Dispose()
      {
         Dispose(true);
         // This object will be cleaned up by the Dispose method.
         // Therefore, you should call GC.SupressFinalize to
         // take this object off the finalization queue
         // and prevent finalization code for this object
         // from executing a second time.
         GC.SuppressFinalize(this);
      }

      // Dispose(bool disposing) executes in two distinct scenarios.
      // If disposing equals true, the method has been called directly
      // or indirectly by a user's code. Managed and unmanaged resources
      // can be disposed.
      // If disposing equals false, the method has been called by the
      // runtime from inside the finalizer and you should not reference
      // other objects. Only unmanaged resources can be disposed.
      protected virtual void Dispose(bool disposing)
      {
         // Only the collected array is released. The request objects are disposed at the end of
         // Execute.
         if (disposing)
         {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            videos = null;
         }
      }

      #endregion "IDisposable implementation"

   }//end class CrawlerMaster

}//end namespace YtCrawler
