/*
 * Holds a snapshot of a worker's progress: a byte message type, a description and four unsigned
 * video counters, set once by the constructor and read through get-only properties. Dispose
 * follows the standard disposable pattern and routes to ReleaseResources.
 */
using System;

namespace YtCrawler
{
	/// <summary>
	/// Progress state reported by a crawler worker.
	/// </summary>
	public class CrawlerSlaveUserState : IDisposable
	{
		byte type; // Message type
		String description; // Message description
		/// <summary>
		/// Counters are unsigned, so none can go negative; the constructor does not check that
		/// crawled, success and fail fit within the total.
		/// </summary>
		UInt32 videosTotal;
		UInt32 videosCrawled;
		UInt32 videosSuccess;
		UInt32 videosFail;


		public CrawlerSlaveUserState(byte type, String description, UInt32 videosTotal, UInt32 videosCrawled, UInt32 videosSuccess, UInt32 videosFail)
		{
			this.type = type;
			this.description = description;

			this.videosCrawled = videosCrawled;
			this.videosTotal = videosTotal;
			this.videosSuccess = videosSuccess;
			this.videosFail = videosFail;
		}

		#region IDisposable Members

		void ReleaseResources()
		{
		}

		public byte Type
		{
			get
			{
				return this.type;
			}
		}
		public String Description
		{
			get
			{
				return this.description;
			}
		}

		public UInt32 VideosTotal
		{
			get
			{
				return this.videosTotal;
			}
		}
		public UInt32 VideosCrawled
		{
			get
			{
				return this.videosCrawled;
			}
		}
		public UInt32 VideosSuccess
		{
			get
			{
				return this.videosSuccess;
			}
		}
		public UInt32 VideosFail
		{
			get
			{
				return this.videosFail;
			}
		}

		/// <summary>
		/// Only the disposing path calls ReleaseResources; a false argument does nothing here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Managed resource
				this.ReleaseResources();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
