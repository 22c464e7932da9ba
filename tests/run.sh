#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (Xvfb for the forms). Run from the repository root.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -nologo -v q
export MONO_IOMAP=all
xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/DBRepairTool.Tests.dll -parallel none
