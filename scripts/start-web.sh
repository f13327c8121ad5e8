#!/usr/bin/env bash
# Builds the web part, starts the database (scripts/start-db.sh), and serves 002_eamweb with
# fastcgi-mono-server4 behind nginx on 127.0.0.1:${WEB_PORT:-8080}. Logs go to .run/.
set -euo pipefail
cd "$(dirname "$0")/.."
WEB_PORT=${WEB_PORT:-8080} FCGI_PORT=${FCGI_PORT:-9000}
export EAM_STARTED=${EAM_STARTED:-$PWD/.run/started}
bash scripts/start-db.sh
dotnet build 002_eamweb -v q -nologo > .run/web-build.log
mkdir -p .run/nginx/logs
sed -e "s|@WEB_PORT@|$WEB_PORT|; s|@FCGI_PORT@|$FCGI_PORT|; s|@ROOT@|$PWD/002_eamweb|" scripts/nginx.conf > .run/nginx/nginx.conf
setsid nohup fastcgi-mono-server4 /applications=/:"$PWD/002_eamweb" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
  > .run/fastcgi.log 2>&1 < /dev/null &
echo "pid $!" >> "$EAM_STARTED"
setsid nohup nginx -p "$PWD/.run/nginx" -c "$PWD/.run/nginx/nginx.conf" > .run/nginx.log 2>&1 < /dev/null &
echo "pid $!" >> "$EAM_STARTED"
for _ in $(seq 100); do curl -fs -o /dev/null "http://127.0.0.1:$WEB_PORT/login.aspx" && break; sleep 0.5; done
echo "web: http://127.0.0.1:$WEB_PORT/login.aspx"
