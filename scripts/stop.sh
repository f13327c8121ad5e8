#!/usr/bin/env bash
# Stops what the start scripts wrote to $EAM_STARTED (.run/started), newest first.
cd "$(dirname "$0")/.."
EAM_STARTED=${EAM_STARTED:-$PWD/.run/started}
[ -f "$EAM_STARTED" ] || exit 0
tac "$EAM_STARTED" | while read -r kind a b; do
  case $kind in
    pid) kill -- "-$a" 2>/dev/null || kill "$a" 2>/dev/null ;;
    pg) pg_ctlcluster "$a" "$b" stop ;;
  esac
done
rm -f "$EAM_STARTED"
