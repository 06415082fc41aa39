#!/bin/sh
# Builds ZenvaTia and starts it with its stand-ins beside it: the board (stubs/board, a pty
# linked as /dev/ttyUSB0) and the update server (stubs/updateserver, reached through http_proxy).
# Runs under xvfb-run where there is no display. The stand-ins stop when the program ends.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/ZenvaTia.csproj" -o "$here/out" -v q -nologo
cd "$here/out"
# The firmware uploader runs avrdude.exe beside the exe with -C avrdude.conf and lists HexFiles/.
ln -sf "$(command -v avrdude)" avrdude.exe
ln -sf /etc/avrdude.conf avrdude.conf
mkdir -p HexFiles
eval "$("$here/stubs/board/start.sh" | grep '^export')"
export "$("$here/stubs/updateserver/start.sh")"
export MONO_IOMAP=all
trap 'kill $(cat "${BOARD_DIR:-/tmp/zenvatia-board}/board.pid") $(cat /tmp/updateserver.pid) 2>/dev/null' EXIT
if [ -n "$DISPLAY" ]; then mono ZenvaTia.exe; else xvfb-run -a mono ZenvaTia.exe; fi
