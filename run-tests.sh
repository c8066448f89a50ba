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
# SignalsManager and SignalTask keep the one connection of the program in static state (SignalTask's
# queue is drained by every task still alive), so the live-feed tests (tests/Feeds) run in a process
# of their own after the rest, and so do the main program's starts (tests/MainProgram), whose
# domains stay loaded. Arguments (xunit filters) run one process with those filters.
parts=("-nonamespace Tests.Feeds -nonamespace Tests.MainProgram" "-namespace Tests.Feeds" "-namespace Tests.MainProgram")
[ $# = 0 ] || parts=("")
rc=0
n=0
: >bin/Debug/TestOutput.txt
for part in "${parts[@]}"; do
  n=$((n + 1))
  xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" bin/Debug/Tests.dll -parallel none -noshadow -xml "bin/Debug/TestResults$n.xml" $part "$@" | tee -a bin/Debug/TestOutput.txt
  [ "${PIPESTATUS[0]}" = 0 ] || rc=1
done
set -e
trap - EXIT
bash stubs/services.sh stop
sum() { grep -aoE "$1: [0-9]+" bin/Debug/TestOutput.txt | awk '{n += $2} END {print n + 0}'; }
total=$(sum Total); errors=$(sum Errors); failed=$(sum Failed); skipped=$(sum Skipped)
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
exit $rc
