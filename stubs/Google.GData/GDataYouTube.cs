// Stand-in for the GData .NET client's Google.GData.YouTube: the yt:statistics of a video entry.
namespace Google.GData.YouTube
{
    public class Statistics
    {
        private readonly int viewCount;

        public Statistics(int viewCount)
        {
            this.viewCount = viewCount;
        }

        public int ViewCount { get { return viewCount; } }
    }
}
