#!/usr/bin/env bash
# Starts the toolset from its output folder (tools/ there holds the plug-ins), on the display or under Xvfb.
set -euo pipefail
cd "$(dirname "$0")/bin/NWN2Toolset"
export MONO_IOMAP=all
export NWN2_BASE_DIRECTORY="${NWN2_BASE_DIRECTORY:-$HOME/NWN2}"
mkdir -p "$NWN2_BASE_DIRECTORY"
if [ -n "${DISPLAY:-}" ]; then
	exec mono NWN2Toolset.exe
else
	exec xvfb-run -a mono NWN2Toolset.exe
fi
