#!/usr/bin/env bash
# Stand-in serial line: links a pseudo-terminal at LINK (e.g. /dev/ttyUSB0) to the
# oscilloscope stand-in listening on 127.0.0.1:PORT, and builds the modem-line
# preload library (libmodemlines.so) that the program needs to open it.
# Usage (as root): bridge.sh LINK PORT
set -e
here=$(cd "$(dirname "$0")" && pwd)
[ -f "$here/libmodemlines.so" ] || gcc -shared -fPIC -o "$here/libmodemlines.so" "$here/modemlines.c" -ldl
exec socat pty,raw,echo=0,link="$1" TCP:127.0.0.1:"$2"
