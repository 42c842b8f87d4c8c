#!/usr/bin/env bash
# Builds the program if needed, starts the stand-ins, runs the program under Mono and stops the stand-ins when it exits.
set -eu
cd "$(dirname "$0")"
dotnet build src/MsfxPrpgram/MsfxPrpgram.csproj -nologo -v q
source stubs/standins.sh
start_standins
trap stop_standins EXIT
export MONO_IOMAP=all
exe=src/MsfxPrpgram/bin/Debug/net48/MsfxPrpgram.exe
if [ -n "${DISPLAY:-}" ]; then mono "$exe"; else xvfb-run -a mono "$exe"; fi
