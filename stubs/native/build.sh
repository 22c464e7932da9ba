#!/usr/bin/env bash
# Builds each native stand-in stubs/native/<Name>.c into <out>/lib<Name>.so (default: the tests' output).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="${1:-$here/../../tests/bin/Debug/net48}"
mkdir -p "$out"
for c in "$here"/*.c; do
    [ -e "$c" ] || continue
    name="$(basename "$c" .c)"
    gcc -shared -fPIC -O2 -Wall -o "$out/lib$name.so" "$c"
done
