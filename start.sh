#!/bin/bash
# Starts the program (and, as they arrive, the stand-ins it needs). Without a display it runs
# under Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build src/ATSII/ATSII.csproj -clp:ErrorsOnly -v q
bash stubs/SqlServer/start.sh
# The closed-loop program stand-in that settings/ATSII.ini names (CLCProgram).
dotnet build stubs/Hosts/Clc/Clc.csproj -clp:ErrorsOnly -v q
# The Capricorn instrument stand-in on 127.0.0.1:2323 (settings/ATSIIInst.ini), unless one answers
# there already; stubs/Hosts/Capricorn/readings.txt is its sample (a plain white paper).
dotnet build stubs/Hosts/Capricorn/CapricornInstrument.csproj -clp:ErrorsOnly -v q
mkdir -p .run
if ! (exec 3<>/dev/tcp/127.0.0.1/2323) 2>/dev/null; then
    (sleep infinity | mono stubs/Hosts/Capricorn/bin/Debug/net48/CapricornInstrument.exe 2323 stubs/Hosts/Capricorn/readings.txt > .run/capricorn.log 2>&1 &)
fi
export MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a mono src/ATSII/bin/Debug/net48/ATSII.exe "$@"
fi
exec mono src/ATSII/bin/Debug/net48/ATSII.exe "$@"
