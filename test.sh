#!/bin/bash
# The test command: installs what a new machine lacks, builds ESMCS, starts the stand-ins and runs the tests.
# `bash test.sh setup` stops after the stand-ins have started (start.sh uses it).
set -e
cd "$(dirname "$0")"
missing=$(for p in mono-complete xvfb xauth socat gcc; do dpkg -s $p >/dev/null 2>&1 || echo $p; done)
if [ -n "$missing" ]; then
  sudo=$([ "$(id -u)" = 0 ] || echo sudo)
  $sudo apt-get update && DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y $missing
fi
dotnet build ESMCS.slnx
for s in stubs/*/start.sh; do bash "$s"; done
source stubs/serial/env.sh
[ "$1" = setup ] && exit 0
# Each result is listed, and a test that hangs for 10 minutes ends the run, so the log names where it stopped.
MONO_IOMAP=all xvfb-run -a dotnet test ESMCS.slnx --no-build --logger "console;verbosity=detailed" --blame-hang-timeout 10m
