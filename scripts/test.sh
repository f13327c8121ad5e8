#!/usr/bin/env bash
# Builds everything and runs the tests: starts PostgreSQL, the SQL Server stand-in and the schema
# (scripts/start-db.sh), runs the tests under Xvfb, then stops what it started.
set -euo pipefail
cd "$(dirname "$0")/.."
mkdir -p .run
export EAM_STARTED=$PWD/.run/test-started MONO_IOMAP=all
rm -f "$EAM_STARTED"
trap 'bash scripts/stop.sh' EXIT
bash scripts/start-db.sh
dotnet build eam.slnx -v q -nologo
xvfb-run -a -s "-screen 0 1600x900x24" dotnet test tests --no-build
