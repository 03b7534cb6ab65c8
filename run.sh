#!/bin/bash
# Builds DJVUMigrator and starts it under Mono from the exe's folder, with the stand-ins in
# stubs/ on PATH. Where there is no display, it runs itself under Xvfb.
set -e
cd "$(dirname "$0")"
bash install.sh
[ -n "$DISPLAY" ] || exec xvfb-run -a bash "$PWD/$(basename "$0")" "$@"
dotnet build src/DJVUMigrator.csproj -nologo -v q
export PATH="$PWD/stubs:$PATH"
cd src/bin/Debug/net48
exec mono DJVUMigrator.exe
