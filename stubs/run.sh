#!/bin/bash
# Starts SSD Scope under Mono with its stand-ins (see README): bash stubs/run.sh
# SSDSCOPE_HOST names the host description (default stubs/host.txt); the stand-ins' machine registry is copied to a
# writable folder once (MONO_REGISTRY_PATH) and the web-server stand-in is started for the run.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
OUT="$ROOT/src/bin/Debug/net48"
[ -f "$OUT/SSD_Scope.exe" ] || dotnet build "$ROOT/src/SSD_Scope.csproj" >&2
STATE="${SSDSCOPE_STATE:-$HOME/.ssd_scope_standins}"
mkdir -p "$STATE"
[ -d "$STATE/registry" ] || cp -r "$ROOT/stubs/registry" "$STATE/registry"
export MONO_REGISTRY_PATH="$STATE/registry"
export SSDSCOPE_HOST="${SSDSCOPE_HOST:-$ROOT/stubs/host.txt}"
export SSDSCOPE_VOLUMES="${SSDSCOPE_VOLUMES:-$STATE/volumes}"
export SSDSCOPE_LOG="${SSDSCOPE_LOG:-$STATE/stubs.log}"
export PATH="$OUT:$PATH"
PORT="${SSDSCOPE_PORT:-8089}"
# a copy already running has its server on the port: leave that server and its log alone
if ! (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then
    python3 "$ROOT/stubs/server/server.py" "$PORT" >"$STATE/server.log" 2>&1 &
    SERVER=$!
    trap 'kill $SERVER 2>/dev/null || true' EXIT
fi
export http_proxy="http://127.0.0.1:$PORT"
cd "$OUT"
mono SSD_Scope.exe "$@"
