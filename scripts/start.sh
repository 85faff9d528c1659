#!/usr/bin/env bash
# Starts YtCrawler with what it needs: PostgreSQL with the schema, and the YouTube feed stand-in on
# 127.0.0.1:8642, which the program reaches through http_proxy. Runs under xvfb-run where there is
# no display.
set -eu
cd "$(dirname "$0")/.."
bash scripts/setup.sh

mono stubs/YouTubeFeeds/bin/Debug/net48/YouTubeFeeds.exe 8642 stubs/YouTubeFeeds/videos.tsv &
feeds=$!
trap 'kill $feeds' EXIT
export http_proxy=http://127.0.0.1:8642

if [ -n "${DISPLAY:-}" ]; then
    mono YtCrawler/bin/Debug/net48/YtCrawler.exe
else
    xvfb-run -a mono YtCrawler/bin/Debug/net48/YtCrawler.exe
fi
