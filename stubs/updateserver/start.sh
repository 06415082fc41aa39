#!/bin/sh
# Starts the update server stand-in (server.py) in the background on 127.0.0.1 and prints
# the http_proxy value the program must run with. Usage: start.sh [port] (default 8631).
PORT=${1:-8631}
DIR=$(cd "$(dirname "$0")" && pwd)
python3 "$DIR/server.py" "$PORT" >/tmp/updateserver.log 2>&1 &
echo $! >/tmp/updateserver.pid
echo "http_proxy=http://127.0.0.1:$PORT"
