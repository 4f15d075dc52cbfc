#!/bin/bash
# Builds the program and its tests, then runs every test under Mono with a virtual display.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build tests/MelleTra.Tests/MelleTra.Tests.csproj -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
xvfb-run -a mono "$runner" tests/MelleTra.Tests/bin/Debug/net48/MelleTra.Tests.dll -noshadow "$@"
