#!/usr/bin/env bash
# The test command: sets up as scripts/setup.sh does, then runs every test under Mono and Xvfb.
# The tests start the YouTube feed stand-in on the port that http_proxy names. The last line says
# "N passed, N failed"; the exit status is not 0 when a test fails.
set -u
cd "$(dirname "$0")/.."
bash scripts/setup.sh || exit 1

packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
http_proxy=http://127.0.0.1:8643 xvfb-run -a mono "$runner" tests/YtCrawler.Tests/bin/Debug/net48/YtCrawler.Tests.dll -parallel none 2>&1 | tee "$log"
status=${PIPESTATUS[0]}

summary=$(grep -E 'Total: [0-9]+' "$log" | tail -n 1)
number() { echo "$summary" | sed -E "s/.*$1: ([0-9]+).*/\1/"; }
if [ -z "$summary" ]; then
    echo "0 passed, 1 failed"
    exit 1
fi
failed=$(( $(number Failed) + $(number Errors) ))
echo "$(( $(number Total) - $(number Failed) - $(number Skipped) )) passed, $failed failed"
[ "$status" = 0 ] && [ "$failed" = 0 ]
