#!/usr/bin/env bash
# Seeds a stand-in installation of the accounting program (see stubs/SeedInstall and the README).
# Usage: bash stubs/seed-install.sh [folder [major version [flavor [hosting mode [company file...]]]]]
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
# The program is the stand-in stubs/QBStandIn/qbw32.c unless $QB_PROGRAM names another.
[ -n "${QB_PROGRAM:-}" ] || bash "$here/QBStandIn/build.sh" "${1:-$HOME/qb-standin}"
dotnet build "$here/SeedInstall/SeedInstall.csproj" -nologo -v q > /dev/null
mono "$here/SeedInstall/bin/Debug/net48/SeedInstall.exe" "$@"
