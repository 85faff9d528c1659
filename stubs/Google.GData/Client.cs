// Stand-in for the GData .NET client's Google.GData.Client, which no registry serves: a feed read
// page after page, and the error an HTTP request ends in.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Google.GData.Client
{
    /// <summary>
    /// An Atom feed. Entries fetches each page when the one before it is used up, following the
    /// feed's "next" link.
    /// </summary>
    public class Feed<T>
    {
        private static readonly XNamespace atom = "http://www.w3.org/2005/Atom";

        private readonly Uri uri;
        private readonly Func<Uri, XDocument> load;
        private readonly Func<XElement, T> parse;

        internal Feed(Uri uri, Func<Uri, XDocument> load, Func<XElement, T> parse)
        {
            this.uri = uri;
            this.load = load;
            this.parse = parse;
        }

        public IEnumerable<T> Entries
        {
            get
            {
                Uri page = uri;
                while (page != null)
                {
                    XElement feed = load(page).Root;
                    foreach (XElement entry in feed.Elements(atom + "entry"))
                        yield return parse(entry);

                    page = null;
                    foreach (XElement link in feed.Elements(atom + "link"))
                        if ((string)link.Attribute("rel") == "next")
                            page = new Uri((string)link.Attribute("href"));
                }
            }
        }
    }

    /// <summary>
    /// An HTTP request answered with an error status.
    /// </summary>
    public class GDataRequestException : Exception
    {
        private readonly int statusCode;

        public GDataRequestException(string message, int statusCode, Exception innerException)
            : base(message, innerException)
        {
            this.statusCode = statusCode;
        }

        public int StatusCode { get { return statusCode; } }
    }
}
