#!/usr/bin/env bash
# Builds the accounting program's stand-in (qbw32.c) into <install folder>/qbw32.exe.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$1"
gcc -O2 -Wall -o "$1/qbw32.exe" "$here/qbw32.c"
