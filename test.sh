#!/bin/bash
# Builds DJVUMigrator and its tests, then runs the tests under Mono with the stand-ins in stubs/
# on PATH. Where there is no display, it runs itself under Xvfb.
set -e
cd "$(dirname "$0")"
bash install.sh
[ -n "$DISPLAY" ] || exec xvfb-run -a bash "$PWD/$(basename "$0")" "$@"
dotnet build tests/DJVUMigrator.Tests/DJVUMigrator.Tests.csproj -nologo -v q
export PATH="$PWD/stubs:$PATH"
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mono "$runner" tests/DJVUMigrator.Tests/bin/Debug/net48/DJVUMigrator.Tests.dll -parallel none "$@"
