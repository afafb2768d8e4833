#!/bin/bash
# Stand-in for Microsoft SQL Server: starts PostgreSQL, recreates database iserwis from the seed SQL, builds and starts the TDS front.
set -e
TU="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
REPO="$(cd "$TU/../.." && pwd)"
PORT="${SQLSTANDIN_PORT:-14330}"
PIDF=/tmp/sqlstandin.pid
LOG=/tmp/sqlstandin.log

[ -n "$(pg_lsclusters -h)" ] || pg_createcluster "$(ls /usr/lib/postgresql | sort -V | tail -1)" main >/dev/null
read -r PGV PGC PGPORT _ < <(pg_lsclusters -h | head -1)
pg_ctlcluster "$PGV" "$PGC" start >/dev/null 2>&1 || service postgresql start >/dev/null 2>&1 || true
for i in $(seq 60); do pg_isready -q -h 127.0.0.1 -p "$PGPORT" && break; sleep 0.5; done
pg_isready -q -h 127.0.0.1 -p "$PGPORT" || { echo "PostgreSQL does not answer on port $PGPORT" >&2; exit 1; }

# An older server keeps pooled connections to the database: stop it before dropping.
if [ -f "$PIDF" ] && kill -0 "$(cat "$PIDF")" 2>/dev/null; then
    kill "$(cat "$PIDF")"; for i in $(seq 20); do kill -0 "$(cat "$PIDF")" 2>/dev/null || break; sleep 0.25; done
fi
rm -f "$PIDF"
(exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && { echo "Port $PORT is taken by another program" >&2; exit 1; }

su_psql() { runuser -u postgres -- psql -p "$PGPORT" -v ON_ERROR_STOP=1 -q "$@"; }
su_psql -c "SET client_min_messages=warning" -c "DO \$\$BEGIN IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname='iserwis') THEN CREATE ROLE iserwis LOGIN SUPERUSER; END IF; END\$\$" \
        -c "ALTER ROLE iserwis WITH LOGIN SUPERUSER PASSWORD 'iserwis'" \
        -c "DROP DATABASE IF EXISTS iserwis WITH (FORCE)" \
        -c "CREATE DATABASE iserwis OWNER iserwis ENCODING 'UTF8' TEMPLATE template0 LC_COLLATE 'C.UTF-8' LC_CTYPE 'C.UTF-8'"

for f in "$TU/host.sql" "$REPO/stubs/InsERT/sfera.sql" "$REPO/i_Serwis/sql/iSerwis.sql"; do
    [ -f "$f" ] || continue
    PGPASSWORD=iserwis PGCLIENTENCODING=UTF8 psql -h 127.0.0.1 -p "$PGPORT" -U iserwis -d iserwis -v ON_ERROR_STOP=1 -q -f "$f" >/dev/null \
        || { echo "Loading $f failed" >&2; exit 1; }
done

dotnet build "$TU/SqlServer.csproj" -c Release -v q -nologo >/tmp/sqlstandin-build.log 2>&1 || { cat /tmp/sqlstandin-build.log >&2; exit 1; }

SQLSTANDIN_PG="Host=127.0.0.1;Port=$PGPORT;Username=iserwis;Password=iserwis" \
    setsid nohup dotnet "$TU/bin/Release/net10.0/SqlServerStandIn.dll" "$PORT" >"$LOG" 2>&1 </dev/null &
echo $! >"$PIDF"
for i in $(seq 120); do
    grep -q listening "$LOG" && (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && { echo "SQL Server stand-in on 127.0.0.1,$PORT (database iserwis)"; exit 0; }
    kill -0 "$(cat "$PIDF")" 2>/dev/null || break
    sleep 0.5
done
echo "SQL Server stand-in did not start, see $LOG:" >&2; cat "$LOG" >&2; exit 1
