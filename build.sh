#!/usr/bin/env bash
# Builds every project of NWN2Toolset.slnx, then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build NWN2Toolset.slnx -nologo -v:q -clp:NoSummary
if grep -q 'tests/NWN2Toolset.Tests.csproj' NWN2Toolset.slnx; then
	runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
	cd bin/NWN2Toolset
	export MONO_IOMAP=all NWN2_BASE_DIRECTORY="$PWD" HOME="$(mktemp -d)"
	timeout 900 xvfb-run -a mono "$runner" NWN2Toolset.Tests.dll -parallel none -noappdomain -stoponfail
fi
