#!/bin/bash
# Starts the meter stand-in (a DLMS/COSEM meter with its modem, see Program.cs) in the background:
# HDLC and AT commands on /dev/ttyESMCS1 (the far end of the serial pair, started here too) and
# TCP on 127.0.0.1:4059. Builds it when needed; idempotent; returns once it listens.
cd "$(dirname "$0")"
bash ../serial/start.sh || exit 1
mkdir -p bin
dll=bin/Debug/Meter.dll
dev=$(readlink -f /dev/ttyESMCS1)
if [ ! -f $dll ] || [ -n "$(find . -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer $dll)" ]; then
    dotnet build Meter.csproj -nologo -v q >bin/build.log 2>&1 || { cat bin/build.log; exit 1; }
    touch $dll
fi
running() { [ -f bin/meter.pid ] && kill -0 "$(cat bin/meter.pid)" 2>/dev/null; }
if running && { [ "$(cat bin/meter.dev 2>/dev/null)" != "$dev" ] || [ $dll -nt bin/meter.pid ] || [ meter.txt -nt bin/meter.pid ]; }; then
    kill "$(cat bin/meter.pid)"
    for i in $(seq 50); do running || break; sleep 0.1; done
fi
if ! running; then
    stty -F /dev/ttyESMCS1 raw -echo
    nohup dotnet $dll meter.txt bin/meter.run.txt /dev/ttyESMCS1 4059 >bin/meter.log 2>&1 3>&- &
    echo $! >bin/meter.pid
    echo "$dev" >bin/meter.dev
fi
for i in $(seq 100); do
    (exec 3<>/dev/tcp/127.0.0.1/4059) 2>/dev/null && exit 0
    sleep 0.2
done
echo "meter stand-in did not start" >&2; cat bin/meter.log >&2
exit 1
