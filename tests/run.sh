#!/usr/bin/env bash
# Builds everything and runs the tests under Mono with xunit's console runner.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll "$@"
