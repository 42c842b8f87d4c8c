#!/usr/bin/env bash
# Builds the solution and runs every test under Mono, with the stand-ins started around the run.
set -eu
cd "$(dirname "$0")"
dotnet build MsfxPrpgram.sln -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner=(mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
        tests/MsfxPrpgram.Tests/bin/Debug/net48/MsfxPrpgram.Tests.dll -parallel none "$@")
source stubs/standins.sh
start_standins
trap stop_standins EXIT
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then "${runner[@]}"; else xvfb-run -a "${runner[@]}"; fi
