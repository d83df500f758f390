#!/bin/bash
# Starts the program (and, as they arrive, the stand-ins it needs). Without a display it runs
# under Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build src/ATSII/ATSII.csproj -clp:ErrorsOnly -v q
bash stubs/SqlServer/start.sh
export MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a mono src/ATSII/bin/Debug/net48/ATSII.exe "$@"
fi
exec mono src/ATSII/bin/Debug/net48/ATSII.exe "$@"
