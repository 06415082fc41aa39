#!/bin/sh
# Board stand-in: builds the ioctl shim (ioctlshim.c) and starts the board responder
# (board.py) in the background, then prints the environment the program (and the tests) need.
#   stubs/board/start.sh [--port /dev/ttyUSB0] [--log FILE] [--version 8.2.0]
# Defaults: port /dev/ttyUSB0, log $BOARD_LOG or /tmp/zenvatia-board.log.
# Send the board's STOP with: kill -USR1 <pid>; end it with: kill <pid> (both printed below).
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${BOARD_DIR:-/tmp/zenvatia-board}
mkdir -p "$out"
gcc -shared -fPIC -o "$out/ioctlshim.so" "$here/ioctlshim.c" -ldl
log=${BOARD_LOG:-/tmp/zenvatia-board.log}
python3 "$here/board.py" --log "$log" "$@" </dev/null >>"$log" 2>&1 &
pid=$!
echo $pid >"$out/board.pid"
sleep 0.5
kill -0 $pid
echo "board pid $pid, log $log (STOP: kill -USR1 $pid; end: kill $pid)"
echo "export LD_PRELOAD=$out/ioctlshim.so"
