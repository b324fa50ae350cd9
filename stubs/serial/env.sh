# Source this before running Mono programs that open the stand-in serial line:
# Mono's SerialPort needs the modem-control shim built by start.sh.
export LD_PRELOAD="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)/bin/modemctl.so${LD_PRELOAD:+:$LD_PRELOAD}"
