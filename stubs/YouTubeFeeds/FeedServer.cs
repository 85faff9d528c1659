// Stand-in for YouTube's GData feed server (http://gdata.youtube.com/feeds/api/...), which is gone:
// a small HTTP server on the loopback address serving Atom feeds and entries of the videos in a
// tab-separated data file. Programs reach it through http_proxy, so it reads absolute-form request
// lines (GET http://gdata.youtube.com/feeds/api/... HTTP/1.1) as well as plain paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace YouTubeFeeds
{
    /// <summary>
    /// Serves /feeds/api/videos (all videos), /feeds/api/standardfeeds/NAME (the videos in feed
    /// NAME), either followed by /-/CATEGORY, paged with start-index and max-results; and
    /// /feeds/api/videos/ID (one entry, 404 when unknown).
    /// </summary>
    public class FeedServer : IDisposable
    {
        private static readonly XNamespace atom = "http://www.w3.org/2005/Atom";
        private static readonly XNamespace media = "http://search.yahoo.com/mrss/";
        private static readonly XNamespace yt = "http://gdata.youtube.com/schemas/2007";
        private static readonly XNamespace gd = "http://schemas.google.com/g/2005";
        private static readonly XNamespace openSearch = "http://a9.com/-/spec/opensearch/1.1/";

        // Columns of the data file: id, title, author, duration, category, published, views,
        // comments, rating, feeds (the standard feeds the video is in, comma-separated).
        private readonly List<string[]> videos;
        private readonly TcpListener listener;

        public FeedServer(string dataFile, int port)
        {
            videos = File.ReadAllLines(dataFile).Skip(1).Where(line => line.Trim().Length > 0)
                         .Select(line => line.Split('\t')).ToList();
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Count { get { return videos.Count; } }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(state => Serve(client));
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
                string host = "gdata.youtube.com";
                for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                    if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                        host = line.Substring(5).Trim();

                int status = 400;
                XDocument body = null;
                if (request.Length == 3)
                {
                    Uri uri = request[1].StartsWith("/") ? new Uri("http://" + host + request[1]) : new Uri(request[1]);
                    body = Answer(uri);
                    status = body == null ? 404 : 200;
                }

                byte[] content = Encoding.UTF8.GetBytes(body == null ? string.Empty : body.ToString());
                string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Bad Request") +
                              "\r\nContent-Type: application/atom+xml; charset=UTF-8\r\nContent-Length: " + content.Length +
                              "\r\nConnection: close\r\n\r\n";
                byte[] header = Encoding.ASCII.GetBytes(head);
                stream.Write(header, 0, header.Length);
                stream.Write(content, 0, content.Length);
            }
        }

        /// <summary>
        /// The feed or entry at uri, or null where there is none.
        /// </summary>
        private XDocument Answer(Uri uri)
        {
            const string root = "/feeds/api/";
            string path = uri.AbsolutePath;
            if (!path.StartsWith(root))
                return null;
            string[] parts = path.Substring(root.Length).TrimEnd('/').Split('/');

            IEnumerable<string[]> selected;
            int rest;
            if (parts[0] == "videos")
            {
                if (parts.Length == 2 && parts[1] != "-")
                {
                    string[] video = videos.FirstOrDefault(v => v[0] == parts[1]);
                    return video == null ? null : new XDocument(Entry(video));
                }
                selected = videos;
                rest = 1;
            }
            else if (parts[0] == "standardfeeds" && parts.Length >= 2)
            {
                // Videos keep the data file's order here, whereas YouTube's standard feeds came
                // sorted by their own measure, such as rating or upload time.
                selected = videos.Where(v => v[9].Split(',').Contains(parts[1]));
                rest = 2;
            }
            else
                return null;

            // Only the category column is compared, and case matters; YouTube read a capitalized
            // term after /-/ as a category and a lowercase one as a keyword.
            if (parts.Length == rest + 2 && parts[rest] == "-")
                selected = selected.Where(v => v[4] == parts[rest + 1]);
            else if (parts.Length != rest)
                return null;

            List<string[]> list = selected.ToList();
            var query = uri.Query.TrimStart('?').Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
                           .ToDictionary(p => p[0], p => p[1]);
            int start = query.ContainsKey("start-index") ? Math.Max(1, int.Parse(query["start-index"])) : 1;
            int max = query.ContainsKey("max-results") ? Math.Min(50, Math.Max(1, int.Parse(query["max-results"]))) : 25;

            string self = uri.GetLeftPart(UriPartial.Path);
            XElement feed = new XElement(atom + "feed",
                new XElement(atom + "id", self),
                new XElement(atom + "title", "YouTube Videos"),
                new XElement(openSearch + "totalResults", list.Count),
                new XElement(openSearch + "startIndex", start),
                new XElement(openSearch + "itemsPerPage", max));
            if (start + max <= list.Count)
                feed.Add(new XElement(atom + "link", new XAttribute("rel", "next"),
                    new XAttribute("href", self + "?start-index=" + (start + max) + "&max-results=" + max)));
            foreach (string[] video in list.Skip(start - 1).Take(max))
                feed.Add(Entry(video));
            return new XDocument(feed);
        }

        /// <summary>
        /// Entries hold only the elements Video.Parse reads, whereas YouTube's entries also carried
        /// links, thumbnails and more.
        /// </summary>
        private static XElement Entry(string[] video)
        {
            string uri = "http://gdata.youtube.com/feeds/api/videos/" + video[0];
            return new XElement(atom + "entry",
                new XElement(atom + "id", uri),
                new XElement(atom + "published", video[5]),
                new XElement(atom + "category", new XAttribute("scheme", "http://gdata.youtube.com/schemas/2007/categories.cat"),
                             new XAttribute("term", video[4])),
                new XElement(atom + "title", video[1]),
                new XElement(atom + "author", new XElement(atom + "name", video[2])),
                new XElement(gd + "comments", new XElement(gd + "feedLink", new XAttribute("href", uri + "/comments"),
                                                           new XAttribute("countHint", video[7]))),
                new XElement(media + "group", new XElement(yt + "duration", new XAttribute("seconds", video[3]))),
                new XElement(gd + "rating", new XAttribute("average", video[8])),
                new XElement(yt + "statistics", new XAttribute("viewCount", video[6])));
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8642;
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "videos.tsv");
            FeedServer server = new FeedServer(data, port);
            server.Start();
            Console.WriteLine("Serving " + server.Count + " videos from " + data + " on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
