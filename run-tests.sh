#!/bin/sh
# Builds every project and runs all tests under Mono, Windows Forms under Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj
dotnet build 001_CASDK2/example/Example.csproj
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noappdomain
