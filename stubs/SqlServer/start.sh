#!/bin/bash
# Starts the program's database: a PostgreSQL cluster of its own under .run/pg (sockets only, no TCP port), loaded
# with db/*.sql, and the SQL Server stand-in (TdsSession.cs) on the port that src/ATSII/App.config names. PostgreSQL
# runs as no root: as root (CI), it runs as the user postgres that Debian's package makes.
set -e
cd "$(dirname "$0")/../.."
RUN=$PWD/.run
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
PORT=$(sed -n 's/.*Data Source=127\.0\.0\.1,\([0-9]*\).*/\1/p' src/ATSII/App.config)
AS=()
if [ "$(id -u)" = 0 ]; then AS=(runuser -u postgres -- env -C /); fi
mkdir -p "$RUN"
PGDATA=$RUN/pg
if ! "${AS[@]}" test -x "$RUN"; then PGDATA=/tmp/atsii-pg-$(echo "$PWD" | md5sum | cut -c1-8); fi
if [ ! -f "$PGDATA/PG_VERSION" ]; then
    mkdir -p "$PGDATA"
    [ -z "${AS[*]}" ] || chown postgres: "$PGDATA"
    "${AS[@]}" "$PGBIN/initdb" -D "$PGDATA" -U atsii -A trust -E UTF8 --no-locale > "$RUN/initdb.log"
fi
if ! "${AS[@]}" "$PGBIN/pg_ctl" -D "$PGDATA" status > /dev/null; then
    "${AS[@]}" "$PGBIN/pg_ctl" -D "$PGDATA" -w -l "$PGDATA/log" -o "-k $PGDATA -c listen_addresses=''" start > /dev/null
fi
export PGOPTIONS="-c client_min_messages=warning"
PSQL=("$PGBIN/psql" -q -X -v ON_ERROR_STOP=1 -h "$PGDATA" -U atsii)
"${PSQL[@]}" -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'atsii'" | grep -q 1 || "${PSQL[@]}" -d postgres -c "CREATE DATABASE atsii"
# The library tables first: the other files build on them.
for f in db/library.sql $(ls db/*.sql | grep -v "db/library.sql"); do "${PSQL[@]}" -d atsii -f "$f"; done

# The stand-in, started afresh from its current build.
dotnet build stubs/SqlServer/SqlServer.csproj -clp:ErrorsOnly -v q > /dev/null
PID=$(cat "$RUN/sqlserver.pid" 2> /dev/null || true)
if [ -n "$PID" ] && grep -qs SqlServer.dll "/proc/$PID/cmdline"; then kill "$PID"; sleep 0.5; fi
nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$PORT" "Host=$PGDATA;Username=atsii;Database=atsii" > "$RUN/sqlserver.log" 2>&1 &
echo $! > "$RUN/sqlserver.pid"
for i in $(seq 100); do
    grep -qs "stand-in on" "$RUN/sqlserver.log" && exit 0
    kill -0 "$(cat "$RUN/sqlserver.pid")" 2> /dev/null || break
    sleep 0.2
done
echo "The SQL Server stand-in did not start: see $RUN/sqlserver.log" >&2
exit 1
