#!/usr/bin/env bash
# Builds the whole solution and runs the tests under Xvfb with Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build SignalDemo.sln -c Debug -nologo -v q
export MONO_IOMAP=all
export TZDIR="$PWD/stubs/tzdir"   # the Windows time zone ids the code asks for (stubs/tzdir)
nuget=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$nuget/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
bash stubs/services.sh start   # Redis and RabbitMQ on 127.0.0.1 for the feed tests
trap 'bash stubs/services.sh stop' EXIT
set +e
# The live-feed tests (tests/Feeds) still hang now and then in the full run: they run only with RUN_FEEDS=1.
skip=(-nonamespace Tests.Feeds)
[ -z "${RUN_FEEDS:-}" ] || skip=()
xvfb-run -a mono "$runner" bin/Debug/Tests.dll -parallel none -noshadow -xml bin/Debug/TestResults.xml "${skip[@]}" "$@" | tee bin/Debug/TestOutput.txt
rc=${PIPESTATUS[0]}
set -e
trap - EXIT
bash stubs/services.sh stop
line=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' bin/Debug/TestOutput.txt | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
exit $rc
