#!/usr/bin/env bash
# Installs what YtCrawler needs on Debian (Mono with Windows Forms, Xvfb, PostgreSQL), starts
# PostgreSQL, creates the ytcrawler user, its database and the tests' ytcrawler_test when missing,
# loads the schema into both and builds.
set -eu
cd "$(dirname "$0")/.."

missing=""
for package in mono-runtime libmono-system-windows-forms4.0-cil mono-devel xvfb xauth postgresql; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

cluster=$(pg_lsclusters -h | head -n 1 | awk '{print $1 " " $2}')
pg_ctlcluster $cluster start >/dev/null 2>&1 || true
sql() { su postgres -c "psql -tAq -c \"$1\""; }
[ "$(sql "SELECT 1 FROM pg_roles WHERE rolname = 'ytcrawler'")" = 1 ] || sql "CREATE ROLE ytcrawler LOGIN PASSWORD 'ytcrawler'"
for database in ytcrawler ytcrawler_test; do
    [ "$(sql "SELECT 1 FROM pg_database WHERE datname = '$database'")" = 1 ] || sql "CREATE DATABASE $database OWNER ytcrawler"
    PGPASSWORD=ytcrawler PGOPTIONS=--client-min-messages=warning psql -q -h localhost -U ytcrawler -d $database -f YtCrawler/schema.sql
done

dotnet build -nologo -v q -clp:ErrorsOnly YtCrawler.sln
