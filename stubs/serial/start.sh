#!/bin/bash
# Stands in for a serial cable: a pseudo-terminal pair made by socat. The program opens
# /dev/ttyESMCS0 ([COM] COM in sys.cfg); the meter stand-in holds /dev/ttyESMCS1.
# Also builds bin/modemctl.so, the LD_PRELOAD shim that lets Mono's SerialPort set DTR/RTS
# on a pty (see env.sh). Idempotent; returns when both links are there.
cd "$(dirname "$0")"
mkdir -p bin
[ bin/modemctl.so -nt modemctl.c ] || cc -shared -fPIC -O2 -o bin/modemctl.so modemctl.c -ldl || exit 1
if ! { [ -e /dev/ttyESMCS0 ] && [ -e /dev/ttyESMCS1 ] && [ -f bin/socat.pid ] && kill -0 "$(cat bin/socat.pid)" 2>/dev/null; }; then
    nohup socat pty,link=/dev/ttyESMCS0,raw,echo=0 pty,link=/dev/ttyESMCS1,raw,echo=0 >bin/socat.log 2>&1 3>&- &
    echo $! >bin/socat.pid
fi
for i in $(seq 50); do
    [ -e /dev/ttyESMCS0 ] && [ -e /dev/ttyESMCS1 ] && exit 0
    sleep 0.1
done
echo "serial pair did not come up" >&2
exit 1
