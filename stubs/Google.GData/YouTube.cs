// Stand-in for the GData .NET client's YouTube requests (Google.YouTube), which no registry
// serves: reads feeds and video entries over HTTP with HttpWebRequest, so the standard http_proxy
// setting applies, and parses the Atom XML that comes back.
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;
using Google.GData.Client;
using Google.GData.Extensions;
using Google.GData.YouTube;

namespace Google.YouTube
{
    public class YouTubeRequestSettings
    {
        private readonly string application;
        private readonly string client;
        private readonly string developerKey;

        public YouTubeRequestSettings(string application, string client, string developerKey)
        {
            this.application = application;
            this.client = client;
            this.developerKey = developerKey;
        }

        public string Application { get { return application; } }

        public string Client { get { return client; } }

        public string DeveloperKey { get { return developerKey; } }
    }

    public class YouTubeRequest
    {
        private readonly YouTubeRequestSettings settings;

        public YouTubeRequest(YouTubeRequestSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// The videos of the feed at uri, every page of it.
        /// </summary>
        public Feed<Video> GetVideoFeed(Uri uri)
        {
            // Pages are always followed here, whereas in the GData client the entries go on to
            // later pages only when the request settings turn on automatic paging.
            return new Feed<Video>(uri, Load, Video.Parse);
        }

        /// <summary>
        /// The one video entry at uri.
        /// </summary>
        public Video Retrieve(Uri uri)
        {
            return Video.Parse(Load(uri).Root);
        }

        private XDocument Load(Uri uri)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.UserAgent = settings.Application;
            request.Headers["X-GData-Client"] = settings.Client;
            request.Headers["X-GData-Key"] = "key=" + settings.DeveloperKey;
            try
            {
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                    return XDocument.Load(stream);
            }
            catch (WebException e)
            {
                // Only HTTP error statuses become GDataRequestException here, and other failures
                // such as a refused connection pass on as the bare WebException, whereas the GData
                // client wraps those too.
                HttpWebResponse response = e.Response as HttpWebResponse;
                if (response == null)
                    throw;
                using (response)
                    throw new GDataRequestException(e.Message, (int)response.StatusCode, e);
            }
        }
    }

    /// <summary>
    /// A video entry of a YouTube feed.
    /// </summary>
    public class Video
    {
        private static readonly XNamespace atom = "http://www.w3.org/2005/Atom";
        private static readonly XNamespace media = "http://search.yahoo.com/mrss/";
        private static readonly XNamespace yt = "http://gdata.youtube.com/schemas/2007";
        private static readonly XNamespace gd = "http://schemas.google.com/g/2005";
        private const string categories = "http://gdata.youtube.com/schemas/2007/categories.cat";

        public string VideoId { get; private set; }
        public string Title { get; private set; }
        public string Author { get; private set; }
        public int Duration { get; private set; }
        public string Category { get; private set; }
        public DateTime Published { get; private set; }
        public int CommentCount { get; private set; }
        public Rating Rating { get; private set; }
        public Statistics Statistics { get; private set; }

        internal static Video Parse(XElement entry)
        {
            Video video = new Video();
            string id = (string)entry.Element(atom + "id");
            video.VideoId = id.Substring(id.LastIndexOfAny(new char[] { '/', ':' }) + 1);
            video.Title = (string)entry.Element(atom + "title");
            video.Author = (string)entry.Element(atom + "author").Element(atom + "name");
            video.Published = (DateTime)entry.Element(atom + "published");
            foreach (XElement category in entry.Elements(atom + "category"))
                if ((string)category.Attribute("scheme") == categories)
                    video.Category = (string)category.Attribute("term");
            XElement group = entry.Element(media + "group");
            XElement duration = group == null ? null : group.Element(yt + "duration");
            video.Duration = duration == null ? 0 : (int)duration.Attribute("seconds");
            XElement comments = entry.Element(gd + "comments");
            XElement feedLink = comments == null ? null : comments.Element(gd + "feedLink");
            video.CommentCount = feedLink == null ? 0 : (int)feedLink.Attribute("countHint");
            XElement rating = entry.Element(gd + "rating");
            video.Rating = new Rating(rating == null ? 0 : (double)rating.Attribute("average"));
            XElement statistics = entry.Element(yt + "statistics");
            video.Statistics = new Statistics(statistics == null ? 0 : (int)statistics.Attribute("viewCount"));
            return video;
        }
    }
}
