#!/bin/bash
# Starts the SQL Server stand-in on the port of ELVERIX/sys.cfg's [Database] IP, loaded with
# ELVERIX/Database/ESMCS.sql; builds it first if needed. Does nothing when the port already listens.
cd "$(dirname "$0")"
cfg=../../ELVERIX/sys.cfg
port=$(sed -n 's/^IP=[^,]*,\([0-9]*\).*/\1/p' $cfg | tr -d '\r')
listening() { (exec 3<>/dev/tcp/127.0.0.1/${port:-1433}) 2>/dev/null; }
listening && exit 0
dll=bin/Debug/SqlServerStandIn.dll
if [ ! -f $dll ] || [ SqlServerStandIn.cs -nt $dll ]; then dotnet build -v q SqlServerStandIn.csproj >/dev/null || exit 1; fi
nohup dotnet $dll $cfg ../../ELVERIX/Database/ESMCS.sql > bin/server.log 2>&1 3>&- &
for i in $(seq 100); do listening && exit 0; sleep 0.3; done
echo "SQL Server stand-in did not start; see stubs/sqlserver/bin/server.log" >&2
exit 1
