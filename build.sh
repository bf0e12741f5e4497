#!/bin/bash
# Builds every project of the solution, then runs the tests under Mono with the xunit console runner.
# Usage: bash build.sh [extra dotnet build arguments, e.g. -p:IncludeAll=true]
set -o pipefail
cd "$(dirname "$0")"
dotnet build FluidTools.sln -nologo -v q -clp:ErrorsOnly "$@" || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
xvfb-run -a mono "$runner" tests/*/bin/Debug/*.Tests.dll -noshadow -parallel none 2>&1 | tee /tmp/fluidtools-tests.log
rc=${PIPESTATUS[0]}
total=$(grep -oE "Total: +[0-9]+" /tmp/fluidtools-tests.log | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE "(Errors|Failed): +[0-9]+" /tmp/fluidtools-tests.log | awk '{s+=$2} END {print s+0}')
echo "$((total - failed)) passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
