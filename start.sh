#!/usr/bin/env bash
# Starts the program here: builds if needed, starts the stand-ins it talks to (the vendor's servers,
# Redis and RabbitMQ, the feed publisher) with the settings file for this machine, runs
# SignalDemoCS.exe (under Xvfb when there is no display) and stops the stand-ins when it exits.
# Run as root (stubs/services.sh): bash start.sh; PROGRAM=ActiveXHost.exe bash start.sh ARGS runs
# the outside host's example in its place.
set -euo pipefail
cd "$(dirname "$0")"
exe=bin/Debug/SignalDemoCS.exe
if [ ! -f $exe ] || [ -n "$(find . -path ./bin -prune -o \( -name '*.cs' -o -name '*.csproj' -o -name '*.resx' \) -newer $exe -print -quit)" ]; then
  dotnet build SignalDemo.sln -c Debug -nologo -v q
fi
export MONO_IOMAP=all
export TZDIR="$PWD/stubs/tzdir"
data="/usr/share/Zenronex LLC/Zenronex"   # CommonApplicationData under Mono
if [ -f stubs/settings/ZenronexSettings.xml ]; then
  mkdir -p "$data" && cp -n stubs/settings/ZenronexSettings.xml "$data/"   # only on a first start
fi
d=stubs/ServerStandIn/data
mono bin/Debug/ServerStandIn.exe 5010 --signals $d/signals.txt --quotes $d/quotes.csv --news $d/news.txt \
  --imbalances $d/imbalances.txt --requests /tmp/signaldemo-requests.txt </dev/null &
pids=$!
bash stubs/services.sh start
trap 'kill $pids 2>/dev/null || true; bash stubs/services.sh stop' EXIT
mono bin/Debug/FeedPublisher.exe stubs/FeedPublisher/data/feeds.txt --interval 5000 </dev/null &
pids="$pids $!"
run=()
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a -s "-screen 0 1280x1024x24")
(cd bin/Debug && "${run[@]}" mono "${PROGRAM:-SignalDemoCS.exe}" "$@" </dev/null)
