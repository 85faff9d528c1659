using System;

namespace YtCrawler
{
	/// <summary>
	/// Names the video whose snapshots are to be shown.
	/// </summary>
	public class ViewSnapshotEventArgs : EventArgs
	{
		private String video;
		
		public ViewSnapshotEventArgs (String video)
		{
			this.video = video;
		}
		
		public String Video
		{
			get { return video; }
		}
	}
}
