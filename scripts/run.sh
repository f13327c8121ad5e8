#!/usr/bin/env bash
# Starts the database (scripts/start-db.sh), builds the agent or the viewer and runs it under Mono in
# the foreground:  bash scripts/run.sh agent|viewer
set -euo pipefail
cd "$(dirname "$0")/.."
case "${1:-}" in
  agent) project=001_Agent exe=Agent.exe ;;
  viewer) project=003_viewer01 exe=viewer01.exe ;;
  *) echo "usage: $0 agent|viewer" >&2; exit 2 ;;
esac
bash scripts/start-db.sh
dotnet build "$project" -v q -nologo > ".run/$1-build.log"
cd "$project/bin/Debug/net48"
MONO_IOMAP=all exec mono "$exe"
