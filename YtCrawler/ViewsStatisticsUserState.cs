/*
 * Carries a byte status code plus either a row, video and min/max pair or a text message, exposing
 * each through a read-only property.
 */
using System;

namespace YtCrawler {
	public class ViewsStatisticsUserState : IDisposable {
		byte code;
		uint row;
		string message;
        string video;
        decimal min;
        decimal max;

		public ViewsStatisticsUserState(byte code, uint row, string video, decimal min, decimal max) {
			this.code = code;
			this.row = row;
            this.video = video;
            this.min = min;
            this.max = max;
		}

		/// <summary>
		/// Row stays 0, Video and Message-free fields keep defaults, so Min and Max read 0 and
		/// Video reads null for this form.
		/// </summary>
		public ViewsStatisticsUserState(byte code, string message) {
			this.code = code;
			this.message = message;
		}

        void ReleaseResources() { }

		public byte Code { get { return code; } }
		public uint Row { get { return row; } }
		public string Message { get { return message; } }
        public string Video { get { return video; } }
        public decimal Min { get { return min; } }
        public decimal Max { get { return max; } }

		/// <summary>
		/// Only the disposing path runs ReleaseResources; a call with false does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (disposing)
				ReleaseResources();
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
