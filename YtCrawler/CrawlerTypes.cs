/*
 * Declares enumerations for crawl mode, schedule state and age comparison; the two crawl-mode
 * enums share the values 0 to 6 in matching order, so an integer cast between them pairs each
 * member with its counterpart.
 */
using Google.GData.Client;
using System.Windows.Forms;
using Google.GData.Extensions;
using Google.GData.YouTube;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;

namespace YtCrawler
{
    public enum CrawlingType
    {
        CRAWL_TYPE_FEED = 0,
        CRAWL_TYPE_RELATED = 1,
        CRAWL_TYPE_RESPONSE = 2,
        CRAWL_TYPE_USER_FEED = 3,
        CRAWL_TYPE_USER_PLAYLISTS = 4,
        CRAWL_TYPE_USER_SUBSCRIPTIONS = 5,
        CRAWL_TYPE_USER_FAVORITES = 6
    };

    /// <summary>
    /// Neither member is zero, so a default value of this type matches no name.
    /// </summary>
    public enum CrawlerScheduleType { Inactive = 2, Active = 1 };
    public enum CrawlerAgeComparatorType { Older = 2, Newer = 1 };

    public enum CrawlingTypeEnum
    {
        Feed = 0,
        Related = 1,
        Response = 2,
        UserFeed = 3,
        UserPlaylists = 4,
        UserSubscriptions = 5,
        UserFavorites = 6
    }
}
