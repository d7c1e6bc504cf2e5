#!/usr/bin/env bash
# Builds the three assemblies, the example and the tests with the .NET SDK, then runs the tests
# under Mono with xunit's console runner. Extra arguments go to the runner.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Rendario.Common.Metadata.slnx -nologo -v quiet
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Rendario.Common.Metadata.Tests.dll -noshadow "$@"
