#!/bin/bash
# The start command: installs and builds as needed, starts the stand-ins, then starts ESMCS under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
bash test.sh setup
if [ ! -f ELVERIX/bin/Debug/ESMCS.exe ]; then
  echo "ESMCS is not built yet: ELVERIX/bin/Debug/ESMCS.exe is missing."
  exit 1
fi
source stubs/serial/env.sh
MONO_IOMAP=all xvfb-run -a mono ELVERIX/bin/Debug/ESMCS.exe
