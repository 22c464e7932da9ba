#!/usr/bin/env bash
# Seeds a stand-in installation of the accounting program (see stubs/SeedInstall and the README).
# Usage: bash stubs/seed-install.sh [folder [major version [flavor [hosting mode]]]]
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$here/SeedInstall/SeedInstall.csproj" -nologo -v q > /dev/null
mono "$here/SeedInstall/bin/Debug/net48/SeedInstall.exe" "$@"
