#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, and runs the tests under Mono and Xvfb.
set -e
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/tests/Tests.csproj" -c Release -v q -nologo
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
bin="$root/tests/bin/Release/net48"
export MONO_REGISTRY_PATH=$(mktemp -d) MONO_IOMAP=all LD_LIBRARY_PATH="$bin/native${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
log=$(mktemp)
set +e
xvfb-run -a mono "$runner" "$bin/Tests.dll" -noshadow 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
	awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
rm -f "$log"
exit $status
