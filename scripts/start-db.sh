#!/usr/bin/env bash
# Builds the SQL Server stand-in (stubs/SqlServer), starts it and PostgreSQL when they are not running, creates
# the login and the database Data1 when they are missing, and applies db/schema.sql through the
# stand-in. What it starts is written to $EAM_STARTED (.run/started) (kind and process id) for scripts/stop.sh.
set -euo pipefail
cd "$(dirname "$0")/.."
mkdir -p .run
EAM_STARTED=${EAM_STARTED:-$PWD/.run/started}
EAM_USER=${EAM_USER:-eam} EAM_PASS=${EAM_PASS:-eampass}
read -r pgver pgname pgstatus < <(pg_lsclusters -h | awk '{print $1, $2, $4}' | head -1)
if [ "$pgstatus" != online ]; then
  pg_ctlcluster "$pgver" "$pgname" start
  echo "pg $pgver $pgname" >> "$EAM_STARTED"
fi
pg() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -tAq "$@"; }
[ -n "$(pg -c "SELECT 1 FROM pg_roles WHERE rolname = '$EAM_USER'")" ] ||
  pg -c "CREATE ROLE \"$EAM_USER\" LOGIN PASSWORD '$EAM_PASS'"
[ -n "$(pg -c "SELECT 1 FROM pg_database WHERE datname = 'Data1'")" ] ||
  pg -c "CREATE DATABASE \"Data1\" OWNER \"$EAM_USER\" ENCODING 'UTF8' TEMPLATE template0 LOCALE 'C.UTF-8'"
standin=stubs/SqlServer/bin/out/SqlServer.dll
dotnet build stubs/SqlServer -o stubs/SqlServer/bin/out -v q -nologo > .run/standin-build.log
if ! (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; then
  setsid nohup dotnet "$standin" > .run/standin.log 2>&1 < /dev/null &
  echo "pid $!" >> "$EAM_STARTED"
  for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.2; done
fi
dotnet "$standin" --apply db/schema.sql "$EAM_USER" "$EAM_PASS" Data1
echo "database ready: server=localhost;database=Data1;User ID=$EAM_USER;Password=$EAM_PASS"
