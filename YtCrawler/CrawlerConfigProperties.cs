/*
 * Holds the crawler's settings as fields with defaults, grouped into YouTube access, general
 * limits, discovery, feeds, videos, master, slave and database, and exposes each one through a
 * property tagged with System.ComponentModel attributes so that a property grid can show it by
 * category, label and help text. Most properties are plain get/set pairs with no checks, so any
 * value a caller or the grid assigns is kept exactly as given. The YouTube and Videos properties
 * have only getters, so those values stay at their field defaults unless code inside the class
 * changes them. SlaveRetries is the one property that transforms its value, and the master slave
 * list is the one mutable object handed out to callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace YtCrawler
{
    /// <summary>
    /// Implements IDisposable only to pass the master slave list through the dispose pattern.
    /// Disposing touches no other field and nulls nothing, so the properties can still be read
    /// afterwards.
    /// </summary>
    public class CrawlerConfigProperties : IDisposable
    {
        //YouTube API
        private string apiKey = "YOUR_YOUTUBE_API_KEY";
        /// <summary>
        /// The application and client names are, like the API key above, read-only and hidden from
        /// the grid, so nothing outside this class can change them.
        /// </summary>
        private string appName = "YouTube Crawler";
        private string clientName = "client/crawler";
        //General
        private ushort slaves = 1;
        /// <summary>
        /// The overall limit is 10,000,000 videos and the active limit is 1,000,000. Nothing checks
        /// that the active limit stays at or below the overall one, because both setters accept any
        /// uint.
        /// </summary>
        private uint videosMax = 10000000;
        private uint videosMaxActive = 1000000;
        //Master
        private bool crawlGlobal = false;
        /// <summary>
        /// The discovery defaults leave global feeds off and base feeds on.
        /// </summary>
        private bool crawlBase = true;
        //Feeds
        private bool crawlFeedTopRated = false;
        private bool crawlFeedTopFavorites = false;
        private bool crawlFeedMostViewed = false;
        private bool crawlFeedMostPopular = false;
        /// <summary>
        /// Of the nine feed flags, this is the only one that starts enabled.
        /// </summary>
        private bool crawlFeedMostRecent = true;
        private bool crawlFeedMostDiscussed = false;
        private bool crawlFeedMostResponded = false;
        private bool crawlFeedRecentlyFeatured = false;
        private bool crawlFeedMobile = false;
        //Videos
        private bool crawlRelated = false;
        /// <summary>
        /// These five flags, together with crawlRelated above, start false and are exposed only
        /// through getters, so code outside the class cannot turn them on.
        /// </summary>
        private bool crawlResponse = false;
        private bool crawlUserFeed = false;
        private bool crawlUserPlaylists = false;
        private bool crawlUserSubscription = false;
        private bool crawlUserFavorites = false;
        /// <summary>
        /// The constructor arguments are hours, minutes and seconds, so this is ten minutes.
        /// </summary>
        private TimeSpan masterCrawlPeriod = new TimeSpan(0, 10, 0);
        /// <summary>
        /// By default one crawl is capped at 1,000,000 videos and does one round of related-video
        /// crawling.
        /// </summary>
        private uint masterCrawlMax = 1000000;
        private ushort masterCrawlRelated = 1;
        private ushort masterId = 1;
        /// <summary>
        /// The list starts empty, and the constructor adds id 1. A new instance therefore lists one
        /// slave, which agrees with the defaults slaves = 1 and slaveId = 1.
        /// </summary>
        private List<ushort> masterSlaves = new List<ushort>();
        private CrawlerScheduleType masterDefaultSchedule = CrawlerScheduleType.Active;
        //Slave
        private ushort slaveId = 1;
        private TimeSpan slaveCrawlPeriod = new TimeSpan(0, 10, 0);
        /// <summary>
        /// Ten parallel threads by default. The retry field below is stored in offset form, so its
        /// 3 reads as 2 through SlaveRetries.
        /// </summary>
        private ushort parallel = 10;
        /// <summary>
        /// This field holds one more than the SlaveRetries property reports. Code that reads the
        /// field directly sees the larger number.
        /// </summary>
        private ushort slaveRetries = 3;
        /// <summary>
        /// Each slave filter is a bool switch followed by its value field. The value keeps its
        /// default or its last setting whether or not the switch is on.
        /// </summary>
        private bool slaveFilterCategory = false;
        private string slaveFilterCategoryValue = String.Empty;
        private bool slaveFilterMaster = false;
        private ushort slaveFilterMasterValue = 0;
        private bool slaveFilterPublished = false;
        private CrawlerAgeComparatorType slaveFilterPublishedComp = CrawlerAgeComparatorType.Newer;
        /// <summary>
        /// Zero ticks, which is the same as DateTime.MinValue.
        /// </summary>
        private DateTime slaveFilterPublishedValue = new DateTime(0);
        private bool slaveFilterCrawlingType = false;
        private CrawlingTypeEnum slaveFilterCrawlingTypeValue = CrawlingTypeEnum.Feed;
        private bool slaveFilterCrawlingString = false;
        private string slaveFilterCrawlingStringValue = String.Empty;
        //Database
        private string dbTableVideos = "youtube.videos";
        private string dbTableAuthors = "youtube.authors";
        /// <summary>
        /// The table names are schema-qualified strings stored as given. The setters do no quoting
        /// or validation.
        /// </summary>
        private string dbTableSnapshot = "youtube.snapshot";

        #region Constructors
        /// <summary>
        /// Adds only the default slave id. All other state comes from the field initialisers, which
        /// run before this body and before the explicit call to the object base constructor.
        /// </summary>
        public CrawlerConfigProperties()
            : base()
        {
            // Seeds the list with 1 so that it matches the default slaveId and the count of one
            // slave.
            this.masterSlaves.Add(1);
        }

        #endregion

        #region Dispose pattern
        /// <summary>
        /// Follows the standard dispose pattern. true means the call came from Dispose, where
        /// managed objects may be touched, and false does nothing here.
        /// </summary>
        protected virtual void Dispose(bool fromDisposeMethod)
        {
            if (fromDisposeMethod)
            {
                // A plain List<ushort> does not implement IDisposable. This branch runs only if
                // MasterSlaves has been set to a list subtype that does, and even then the list is
                // neither cleared nor replaced.
                if (this.masterSlaves is IDisposable)
                {
                    ((IDisposable)this.masterSlaves).Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to finalize this object, so a finalizer in a derived type will
            // not repeat the cleanup after an explicit Dispose.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Props YouTube
        /// <summary>
        /// Browsable(false) keeps the three YouTube settings out of a property grid, and because
        /// they have no setters they can only be read.
        /// </summary>
        [Category("YouTube"), Browsable(false), Description("Enter the YouTube API key."), DisplayName("API key")]
        public string ApiKey
        {
            get
            {
                return this.apiKey;
            }
        }
        [Category("YouTube"), Browsable(false), Description("Enter the YouTube application name."), DisplayName("Application name")]
        public string AppName
        {
            get
            {
                return this.appName;
            }
        }
        [Category("YouTube"), Browsable(false), Description("Enter the YouTube client name."), DisplayName("Client name")]
        public string ClientName
        {
            get
            {
                return this.clientName;
            }
        }
        #endregion
        #region Props Crawler
        /// <summary>
        /// A property grid uses Category as the group heading, Description as the help text and
        /// DisplayName as the row label in place of the property name.
        /// </summary>
        [Category("Crawler"), Description("Enter the number of crawler slaves. The crawler master will divide the crawling load between crawler slaves."), DisplayName("Slaves")]
        public ushort Slaves
        {
            get
            {
                return this.slaves;
            }
            // There is no lower bound, so zero is accepted and stored.
            set
            {
                this.slaves = value;
            }
        }
        [Category("Crawler"), Description("Enter the maximum number of active videos that will be crawled."), DisplayName("Maximum active videos")]
        public uint VideosMaxActive
        {
            get
            {
                return this.videosMaxActive;
            }
            set
            {
                this.videosMaxActive = value;
            }
        }
        /// <summary>
        /// The setter does not compare this value with VideosMaxActive.
        /// </summary>
        [Category("Crawler"), Description("Enter the maximum number of videos that will be crawled."), DisplayName("Maximum videos")]
        public uint VideosMax
        {
            get
            {
                return this.videosMax;
            }
            set
            {
                this.videosMax = value;
            }
        }
        #endregion
        #region Props Discovery
        [Category("Discovery"), Description("Enter if global video feeds in addition to standard feeds are crawled."), DisplayName("Crawl global feeds")]
        public bool CrawlGlobal
        {
            get
            {
                return this.crawlGlobal;
            }
            set
            {
                this.crawlGlobal = value;
            }
        }
        [Category("Discovery"), Description("Enter if base video feeds in addition to category feeds are crawled."), DisplayName("Crawl base feeds")]
        public bool CrawlBase
        {
            get
            {
                return this.crawlBase;
            }
            set
            {
                this.crawlBase = value;
            }
        }
        #endregion
        #region Props Feeds
        /// <summary>
        /// Each feed switch is an independent get/set pair over its own field, so any combination
        /// is accepted, including all of them off.
        /// </summary>
        [Category("Feeds"), Description("Enter if top rated videos feed is crawled."), DisplayName("Top rated")]
        public bool CrawlFeedTopRated
        {
            get
            {
                return this.crawlFeedTopRated;
            }
            set
            {
                this.crawlFeedTopRated = value;
            }
        }
        [Category("Feeds"), Description("Enter if top favorites videos feed is crawled."), DisplayName("Top favorites")]
        public bool CrawlFeedTopFavorites
        {
            get
            {
                return this.crawlFeedTopFavorites;
            }
            set
            {
                this.crawlFeedTopFavorites = value;
            }
        }
        [Category("Feeds"), Description("Enter if most viewed videos feed is crawled."), DisplayName("Most viewed")]
        public bool CrawlFeedMostViewed
        {
            get
            {
                return this.crawlFeedMostViewed;
            }
            set
            {
                this.crawlFeedMostViewed = value;
            }
        }
        [Category("Feeds"), Description("Enter if most popular videos feed is crawled."), DisplayName("Most popular")]
        public bool CrawlFeedMostPopular
        {
            get
            {
                return this.crawlFeedMostPopular;
            }
            set
            {
                this.crawlFeedMostPopular = value;
            }
        }
        [Category("Feeds"), Description("Enter if most recent videos feed is crawled."), DisplayName("Most recent")]
        public bool CrawlFeedMostRecent
        {
            get
            {
                return this.crawlFeedMostRecent;
            }
            set
            {
                this.crawlFeedMostRecent = value;
            }
        }
        [Category("Feeds"), Description("Enter if most discussed videos feed is crawled."), DisplayName("Most discussed")]
        public bool CrawlFeedMostDiscussed
        {
            get
            {
                return this.crawlFeedMostDiscussed;
            }
            set
            {
                this.crawlFeedMostDiscussed = value;
            }
        }
        [Category("Feeds"), Description("Enter if most responded videos feed is crawled."), DisplayName("Most responded")]
        public bool CrawlFeedMostResponded
        {
            get
            {
                return this.crawlFeedMostResponded;
            }
            set
            {
                this.crawlFeedMostResponded = value;
            }
        }
        [Category("Feeds"), Description("Enter if recently featured videos feed is crawled."), DisplayName("Recently featured")]
        public bool CrawlFeedRecentlyFeatured
        {
            get
            {
                return this.crawlFeedRecentlyFeatured;
            }
            set
            {
                this.crawlFeedRecentlyFeatured = value;
            }
        }
        [Category("Feeds"), Description("Enter if videos for mobile feed is crawled."), DisplayName("Mobile")]
        public bool CrawlFeedMobile
        {
            get
            {
                return this.crawlFeedMobile;
            }
            set
            {
                this.crawlFeedMobile = value;
            }
        }
        #endregion
        #region Props Videos
        /// <summary>
        /// With no setter, a property grid shows all six video flags as read-only.
        /// </summary>
        [Category("Videos"), Description("Enter if related videos are crawled."), DisplayName("Related")]
        public bool CrawlRelated
        {
            get
            {
                return this.crawlRelated;
            }
        }
        [Category("Videos"), Description("Enter if response videos are crawled."), DisplayName("Response")]
        public bool CrawlResponse
        {
            get
            {
                return this.crawlResponse;
            }
        }
        [Category("Videos"), Description("Enter if videos from the user feed are crawled."), DisplayName("User feed")]
        public bool CrawlUserFeed
        {
            get
            {
                return this.crawlUserFeed;
            }
        }
        [Category("Videos"), Description("Enter if videos from the user playlists are crawled."), DisplayName("User playlists")]
        public bool CrawlUserPlaylists
        {
            get
            {
                return this.crawlUserPlaylists;
            }
        }
        [Category("Videos"), Description("Enter if videos from the user subscription are crawled."), DisplayName("User subscription")]
        public bool CrawlUserSubscription
        {
            get
            {
                return this.crawlUserSubscription;
            }
        }
        [Category("Videos"), Description("Enter if videos from the user favorites are crawled."), DisplayName("User favorites")]
        public bool CrawlUserFavorites
        {
            get
            {
                return this.crawlUserFavorites;
            }
        }
        #endregion
        #region Props Master
        /// <summary>
        /// Edited and stored as a TimeSpan. The default is ten minutes.
        /// </summary>
        [Category("Master"), Description("Enter the crawling period in second for crawler master."), DisplayName("Crawl period")]
        public TimeSpan MasterCrawlPeriod
        {
            get
            {
                return this.masterCrawlPeriod;
            }
            set
            {
                this.masterCrawlPeriod = value;
            }
        }
        /// <summary>
        /// Counts rounds of related-video crawling, not videos. The default is 1.
        /// </summary>
        [Category("Master"), Description("Enter the number of rounds to crawl for related videos."), DisplayName("Crawl rounds")]
        public ushort MasterCrawlRelated
        {
            get
            {
                return this.masterCrawlRelated;
            }
            set
            {
                this.masterCrawlRelated = value;
            }
        }
        /// <summary>
        /// The per-crawl cap is separate from VideosMax, and neither setter checks one against the
        /// other.
        /// </summary>
        [Category("Master"), Description("Enter the maximum number of videos for one crawl."), DisplayName("Maximum videos")]
        public uint MasterCrawlMax
        {
            get
            {
                return this.masterCrawlMax;
            }
            set
            {
                this.masterCrawlMax = value;
            }
        }
        /// <summary>
        /// Defaults to 1, the same value as SlaveId, and no check ties the two together.
        /// </summary>
        [Category("Master"), Description("Enter the identifier number for the crawler master."), DisplayName("Identifier")]
        public ushort MasterId
        {
            get
            {
                return this.masterId;
            }
            set
            {
                this.masterId = value;
            }
        }
        /// <summary>
        /// The getter returns the live list, so a caller that calls Add or Remove changes this
        /// object directly. The setter stores the caller's reference without copying it and also
        /// accepts null.
        /// </summary>
        [Category("Master"), Description("Select the identifier of the slaves."), DisplayName("Slaves")]
        public List<ushort> MasterSlaves
        {
            get
            {
                return this.masterSlaves;
            }
            set
            {
                this.masterSlaves = value;
            }
        }
        /// <summary>
        /// Defaults to CrawlerScheduleType.Active, and any enum value can be assigned.
        /// </summary>
        [Category("Master"), Description("Select the default schedule for new videos."), DisplayName("Default schedule")]
        public CrawlerScheduleType MasterDefaultSchedule
        {
            get
            {
                return this.masterDefaultSchedule;
            }
            set
            {
                this.masterDefaultSchedule = value;
            }
        }
        #endregion
        #region Props Slave
        /// <summary>
        /// Has the same ten-minute default as MasterCrawlPeriod, but the two are independent
        /// fields.
        /// </summary>
        [Category("Slave"), Description("Enter the crawling period in second for crawler slave."), DisplayName("Crawl period")]
        public TimeSpan SlaveCrawlPeriod
        {
            get
            {
                return this.slaveCrawlPeriod;
            }
            set
            {
                this.slaveCrawlPeriod = value;
            }
        }
        [Category("Slave"), Description("Enter the identifier number for the crawler slave."), DisplayName("Identifier")]
        public ushort SlaveId
        {
            get
            {
                return this.slaveId;
            }
            set
            {
                this.slaveId = value;
            }
        }
        /// <summary>
        /// There is no bound, so zero or 65535 is stored unchanged.
        /// </summary>
        [Category("Slave"), Description("Enter the number of parallel threads used by the crawler slave."), DisplayName("Parallel threads")]
        public ushort Parallel
        {
            get
            {
                return this.parallel;
            }
            set
            {
                this.parallel = value;
            }
        }
        [Category("Slave"), Description("Enter the number of retries when an error occurs during retreival of the video information."), DisplayName("Retries")]
        public ushort SlaveRetries
        {
            // Returns one less than the stored field, so the initial 3 reads as 2.
            get
            {
                return (ushort)(slaveRetries - 1);
            }
            set
            {
                // Stores one more than it is given, so the getter returns the same value: setting
                // 5 stores 6 and reads back as 5. At the top of the range, 65535 + 1 is 65536 as
                // an int and casts to 0, and the getter's 0 - 1 casts back to 65535, so the round
                // trip still holds under unchecked arithmetic.
                this.slaveRetries = (ushort)(value + 1);
            }
        }
        //Filters
        [Category("Slave"), Description("Enter whether the slave is filtering videos by category"), DisplayName("Filter by category")]
        public bool SlaveFilterCategory
        {
            get
            {
                return this.slaveFilterCategory;
            }
            set
            {
                this.slaveFilterCategory = value;
            }
        }
        /// <summary>
        /// Starts as String.Empty, and the setter also accepts null.
        /// </summary>
        [Category("Slave"), Description("Enter the filter category"), DisplayName("Filter by category value")]
        public string SlaveFilterCategoryValue
        {
            get
            {
                return this.slaveFilterCategoryValue;
            }
            set
            {
                this.slaveFilterCategoryValue = value;
            }
        }
        /// <summary>
        /// The switch and its value are separate, so turning the switch on does not set a master id
        /// to match.
        /// </summary>
        [Category("Slave"), Description("Enter whether the slave is filtering videos by master"), DisplayName("Filter by master")]
        public bool SlaveFilterMaster
        {
            get
            {
                return this.slaveFilterMaster;
            }
            set
            {
                this.slaveFilterMaster = value;
            }
        }
        /// <summary>
        /// Defaults to 0, while masterId defaults to 1, so turning on the master filter without
        /// setting this leaves the value at 0.
        /// </summary>
        [Category("Slave"), Description("Enter the filter master"), DisplayName("Filter by master value")]
        public ushort SlaveFilterMasterValue
        {
            get
            {
                return this.slaveFilterMasterValue;
            }
            set
            {
                this.slaveFilterMasterValue = value;
            }
        }
        /// <summary>
        /// Works together with the comparator and date below, and each of the three can be set on
        /// its own.
        /// </summary>
        [Category("Slave"), Description("Enter whether the slave is filtering videos by published date"), DisplayName("Filter by published date")]
        public bool SlaveFilterPublished
        {
            get
            {
                return this.slaveFilterPublished;
            }
            set
            {
                this.slaveFilterPublished = value;
            }
        }
        /// <summary>
        /// Defaults to Newer and is read together with SlaveFilterPublishedValue, which starts at
        /// DateTime.MinValue.
        /// </summary>
        [Category("Slave"), Description("Enter how the slave is filtering videos by published date"), DisplayName("Filter by published date how")]
        public CrawlerAgeComparatorType SlaveFilterPublishedComp
        {
            get
            {
                return this.slaveFilterPublishedComp;
            }
            set
            {
                this.slaveFilterPublishedComp = value;
            }
        }
        [Category("Slave"), Description("Enter the filter published date"), DisplayName("Filter by published date value")]
        public DateTime SlaveFilterPublishedValue
        {
            get
            {
                return this.slaveFilterPublishedValue;
            }
            set
            {
                this.slaveFilterPublishedValue = value;
            }
        }
        /// <summary>
        /// Off by default, and the paired type value keeps Feed until it is changed.
        /// </summary>
        [Category("Slave"), Description("Enter whether the slave is filtering videos by crawling type"), DisplayName("Filter by crawling type")]
        public bool SlaveFilterCrawlingType
        {
            get
            {
                return this.slaveFilterCrawlingType;
            }
            set
            {
                this.slaveFilterCrawlingType = value;
            }
        }
        [Category("Slave"), Description("Enter the filter crawling type"), DisplayName("Filter by crawling type value")]
        public CrawlingTypeEnum SlaveFilterCrawlingTypeValue
        {
            get
            {
                return this.slaveFilterCrawlingTypeValue;
            }
            set
            {
                this.slaveFilterCrawlingTypeValue = value;
            }
        }
        /// <summary>
        /// Off by default, and the paired string value starts empty.
        /// </summary>
        [Category("Slave"), Description("Enter whether the slave is filtering videos by crawling string"), DisplayName("Filter by crawling string")]
        public bool SlaveFilterCrawlingString
        {
            get
            {
                return this.slaveFilterCrawlingString;
            }
            set
            {
                this.slaveFilterCrawlingString = value;
            }
        }
        /// <summary>
        /// The setter accepts any string, including empty or null.
        /// </summary>
        [Category("Slave"), Description("Enter the filter crawling string"), DisplayName("Filter by crawling string value")]
        public string SlaveFilterCrawlingStringValue
        {
            get
            {
                return this.slaveFilterCrawlingStringValue;
            }
            set
            {
                this.slaveFilterCrawlingStringValue = value;
            }
        }
        #endregion
        #region Props Database
        /// <summary>
        /// The database setters accept any string, including empty or null, and do not check the
        /// schema.table form the defaults use.
        /// </summary>
        [Category("Database"), Description("Enter the name of the videos table."), DisplayName("Videos table")]
        public string DbTableVideos
        {
            get
            {
                return this.dbTableVideos;
            }
            set
            {
                this.dbTableVideos = value;
            }
        }
        [Category("Database"), Description("Enter the name of the snapshot table."), DisplayName("Snapshot table")]
        public string DbTableSnapshot
        {
            get
            {
                return this.dbTableSnapshot;
            }
            set
            {
                this.dbTableSnapshot = value;
            }
        }
        [Category("Database"), Description("Enter the name of the authors table."), DisplayName("Authors table")]
        public string DbTableAuthors
        {
            get
            {
                return this.dbTableAuthors;
            }
            set
            {
                this.dbTableAuthors = value;
            }
        }
        #endregion
    }
}
