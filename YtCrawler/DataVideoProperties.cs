/*
 * Holds one crawled video's metadata and its crawl bookkeeping as values fixed in the constructor
 * and exposed only through getters. Each getter carries a DisplayName, so components that read
 * property descriptors show readable labels. Two getters turn numeric codes into text by indexing
 * a static label table and appending the raw number in parentheses.
 */
using System;
using System.ComponentModel;

namespace YtCrawler
{
	public class DataVideoProperties : IDisposable
	{
		private String id;
		private String title;
		private String author;
		private Decimal duration;
		private String category;
		private DateTime published;
		private Decimal views;
		private Decimal comments;
		private Decimal rating;
		private Decimal crawl_master;
		private Decimal crawl_type;
		private Decimal crawl_slave;
		private Decimal crawl_schedule;
		private String crawl_string;
		private Decimal crawl_errors;
		private Decimal crawl_error;
		private DateTime crawl_first;
		private DateTime crawl_last;
		
		/// <summary>
		/// Only assigns and checks no argument, so null strings and codes outside the label tables
		/// are accepted and cause trouble only when their getter is read.
		/// </summary>
		public DataVideoProperties (String id, String title, String author, Decimal duration, String category, DateTime published, Decimal views, Decimal comments, Decimal rating, Decimal crawl_master, Decimal crawl_type, Decimal crawl_slave, Decimal crawl_schedule, String crawl_string, Decimal crawl_errors, Decimal crawl_error, DateTime crawl_first, DateTime crawl_last)
		{
			this.id = id;
			this.title = title;
			this.author = author;
			this.duration = duration;
			this.category = category;
			this.published = published;
			this.views = views;
			this.comments = comments;
			this.rating = rating;
			this.crawl_master = crawl_master;
			this.crawl_type = crawl_type;
			this.crawl_slave = crawl_slave;
			this.crawl_schedule = crawl_schedule;
			this.crawl_string = crawl_string;
			this.crawl_errors = crawl_errors;
			this.crawl_error = crawl_error;
			this.crawl_first = crawl_first;
			this.crawl_last = crawl_last;
		}
		
		private void Destruct ()
		{
		}
		
		[DisplayName("Crawl last")]
		public DateTime CrawlLast
		{
			get { return crawl_last; }
		}
		
		[DisplayName("Crawl first")]
		public DateTime CrawlFirst
		{
			get { return crawl_first; }
		}
		
		[DisplayName("Crawl error")]
		public Decimal CrawlError
		{
			get { return crawl_error; }
		}
		
		[DisplayName("Crawl errors")]
		public Decimal CrawlErrors
		{
			get { return crawl_errors; }
		}
		
		[DisplayName("Crawl string")]
		public String CrawlString
		{
			get { return crawl_string; }
		}
		
		/// <summary>
		/// Indexes 0 to 2 are the only crawl_schedule values CrawlSchedule can label; all instances
		/// share this array.
		/// </summary>
		private static String[] crawlingSchedule = { "Unknown", "Active", "Inactive" };
		[DisplayName("Crawl schedule")]
		public String CrawlSchedule
		{
			// Decimal.ToInt16 truncates toward zero, so 1 gives "Active (1)" and 2.7 gives
			// "Inactive (2.7)". A truncated value of 3 or more, or below 0, throws
			// IndexOutOfRangeException, and a value outside the Int16 range throws
			// OverflowException.
			get { return crawlingSchedule[Decimal.ToInt16(crawl_schedule)] + " (" + crawl_schedule.ToString() + ")"; }
		}
		
		[DisplayName("Crawl slave")]
		public Decimal CrawlSlave
		{
			get { return crawl_slave; }
		}
		
		/// <summary>
		/// Seven labels, looked up by crawl_type at indexes 0 through 6.
		/// </summary>
		private static String[] crawlingType = { "Feed", "Related", "Response", "User feed", "User playlists", "User subscriptions", "User favorites" };
		[DisplayName("Crawl type")]
		public String CrawlType
		{
			// Works the same way as CrawlSchedule: a crawl_type of 4 gives "User playlists (4)",
			// and any truncated value outside 0 to 6 throws.
			get { return crawlingType[Decimal.ToInt16(crawl_type)] + " (" + crawl_type.ToString() + ")"; }
		}
		
		[DisplayName("Crawl master")]
		public Decimal CrawlMaster
		{
			get { return crawl_master; }
		}
		
		[DisplayName("Rating")]
		public Decimal Rating
		{
			get { return rating; }
		}
		
		[DisplayName("Comments")]
		public Decimal Comments
		{
			get { return comments; }
		}
		
		[DisplayName("Views")]
		public Decimal Views
		{
			get { return views; }
		}
		
		[DisplayName("Published")]
		public DateTime Published
		{
			get { return published; }
		}
		
		[DisplayName("Category")]
		public String Category
		{
			get { return category; }
		}
		
		[DisplayName("Duration")]
		public Decimal Duration
		{
			get { return duration; }
		}
		
		[DisplayName("Author")]
		public String Author
		{
			get { return author; }
		}
		
		[DisplayName("Title")]
		public String Title
		{
			get { return title; }
		}
		
		[DisplayName("ID")]
		public String Id
		{
			get { return id; }
		}
		
		protected virtual void Dispose (Boolean disposing)
		{
			if (disposing)
			{
				Destruct();
			}
		}
		
		/// <summary>
		/// Destruct is empty, so disposing changes no field and the getters still work afterward.
		/// </summary>
		public void Dispose ()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
