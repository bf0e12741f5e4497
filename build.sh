#!/bin/bash
# Builds every project of the solution, then runs the tests under Mono with the xunit console runner.
# Usage: bash build.sh [extra dotnet build arguments, e.g. -p:IncludeAll=true]
set -o pipefail
cd "$(dirname "$0")"
dotnet build FluidTools.sln -nologo -v q -clp:ErrorsOnly "$@" || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
# The tests behind the licence check start the program in one application domain after another. Mono's shared generic
# code outlives an unloaded domain, and a later domain that saves the settings (OptionsCollection.SaveValues, which each
# start now does at exit) crashes in it: no generic sharing for the tests.
export MONO_ENV_OPTIONS="-O=-gshared"
# one process per test assembly: the window tests of one part leave nothing behind for another's
rc=0; : > /tmp/fluidtools-tests.log
for t in tests/*/bin/Debug/*.Tests.dll; do
  xvfb-run -a mono "$runner" "$t" -noshadow -parallel none 2>&1 | tee -a /tmp/fluidtools-tests.log
  [ "${PIPESTATUS[0]}" -eq 0 ] || rc=1
done
total=$(grep -oE "Total: +[0-9]+" /tmp/fluidtools-tests.log | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE "(Errors|Failed): +[0-9]+" /tmp/fluidtools-tests.log | awk '{s+=$2} END {print s+0}')
echo "$((total - failed)) passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
