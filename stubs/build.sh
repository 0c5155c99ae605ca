#!/bin/bash
# Builds the stand-ins of stubs/ (see README) and puts them beside the program: bash stubs/build.sh <output folder>
set -e
STUBS="$(cd "$(dirname "$0")" && pwd)"
OUT="$1"
mkdir -p "$OUT"
build() { # build <name> [extra gcc flags]: stubs/<name>.c -> lib<name>.so, rebuilt only when the source is newer
  local name="$1"; shift
  if [ "$STUBS/$name.c" -nt "$OUT/lib$name.so" ]; then
    gcc -shared -fPIC -O2 -o "$OUT/lib$name.so" "$STUBS/$name.c" "$@"
  fi
}
build kernel32
build user32 -lX11
build CDM
cp -p "$STUBS/cmd.exe" "$OUT/cmd.exe"
chmod +x "$OUT/cmd.exe"
