#!/usr/bin/env bash
# Builds if needed, then starts the MG80 unit's stand-in and the program inside the network
# namespace of stubs/netns.sh, on the current X display. Run as root: bash run.sh
set -e
cd "$(dirname "$0")"
BIN=src/bin/Debug/net48
UNIT=stubs/MG80Unit/bin/Debug/net48/MG80Unit.exe
dotnet build src >/dev/null
dotnet build stubs/MG80Unit >/dev/null
# Mono names every other process after its runtime binary; started through a copy of the runtime
# that bears the tool's name, a second copy is found by the program's double-start check.
[ -x "$BIN/MG80-EI_PN_EC_ParameterTransferTool" ] || cp "$(readlink -f "$(command -v mono)")" "$BIN/MG80-EI_PN_EC_ParameterTransferTool"
bash stubs/netns.sh bash -c "mono $UNIT & UNIT_PID=\$!; cd $BIN && ./MG80-EI_PN_EC_ParameterTransferTool MG80-EI_PN_EC_ParameterTransferTool.exe; kill \$UNIT_PID"
