#!/usr/bin/env bash
# Starts the toolset from its output folder (tools/ there holds the plug-ins), on the display or under Xvfb.
set -euo pipefail
cd "$(dirname "$0")/bin/NWN2Toolset"
export MONO_IOMAP=all
# The install folder: NWN2_BASE_DIRECTORY when set, else this output folder, which holds the stand-in game data.
if [ -n "${DISPLAY:-}" ]; then
	exec mono NWN2Toolset.exe
else
	exec xvfb-run -a mono NWN2Toolset.exe
fi
