#!/usr/bin/env bash
# Builds the native stand-ins (stubs/native/<name>/*.c, extra linker flags in <name>/LIBS) into <outdir>/lib<name>.so.
set -euo pipefail
out=$(realpath -m "${1:-$(dirname "$0")/../out}")
cd "$(dirname "$0")"
mkdir -p "$out"
for d in native/*/; do
	[ -d "$d" ] || continue
	name=$(basename "$d")
	gcc -shared -fPIC -O2 -o "$out/lib${name}.so" "$d"*.c $(cat "$d/LIBS" 2>/dev/null || true)
done
