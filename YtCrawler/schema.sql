-- YtCrawler's database, for PostgreSQL: the tables named by CrawlerConfigProperties' defaults.
-- No column takes a null, since a null ends a read of the pages.
CREATE SCHEMA IF NOT EXISTS youtube;

-- The columns in the order the Videos page reads them.
CREATE TABLE IF NOT EXISTS youtube.videos (
    id             text PRIMARY KEY,
    title          text NOT NULL,
    author         text NOT NULL,
    duration       numeric NOT NULL,
    category       text NOT NULL,
    published      timestamp NOT NULL,
    views          numeric NOT NULL,
    comments       numeric NOT NULL,
    rating         numeric NOT NULL,
    crawl_master   numeric NOT NULL,
    crawl_type     numeric NOT NULL,
    crawl_slave    numeric NOT NULL,
    crawl_schedule numeric NOT NULL,
    crawl_string   text NOT NULL,
    crawl_errors   numeric NOT NULL,
    crawl_error    numeric NOT NULL,
    crawl_first    timestamp NOT NULL,
    crawl_last     timestamp NOT NULL
);

-- One row for each video each time a crawler slave takes its statistics.
CREATE TABLE IF NOT EXISTS youtube.snapshot (
    timestamp timestamp NOT NULL,
    video     text NOT NULL,
    views     numeric NOT NULL,
    comments  numeric NOT NULL,
    rating    numeric NOT NULL,
    slave     numeric NOT NULL,
    errors    numeric NOT NULL,
    error     numeric NOT NULL,
    retries   numeric NOT NULL
);
