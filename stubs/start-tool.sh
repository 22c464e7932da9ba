#!/usr/bin/env bash
# Starts the tool with what it needs from stubs/: a seeded installation of the accounting program and the
# support server stand-in on 127.0.0.1, under Xvfb when there is no display. Arguments go to seed-install.sh.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build DBRepairTool/DBRepairTool.csproj -nologo -v q > /dev/null
dotnet build stubs/SupportServer/SupportServer.csproj -nologo -v q > /dev/null
bash stubs/seed-install.sh "$@"
port="${SUPPORT_PORT:-8088}"
mono stubs/SupportServer/bin/Debug/net48/SupportServer.exe "$port" "${SUPPORT_DATA:-$HOME/support-data}" &
server=$!
trap 'kill $server' EXIT
export CYNORIX_UPLOAD_URL="http://127.0.0.1:$port/FileTransfer.ashx"
export CYNORIX_REQUEST_URL="http://127.0.0.1:$port/CYNORIXRequest.asmx"
export CYNORIX_TRACKING_URL="http://127.0.0.1:$port/CYNORIXUploadDataToQuickbase.asmx"
export MONO_IOMAP=all APPDATA="${APPDATA:-$HOME/AppData/Roaming}"
mkdir -p "$APPDATA"
if [ -n "${DISPLAY:-}" ]; then
    mono DBRepairTool/bin/Debug/net48/DBRepairTool.exe
else
    xvfb-run -a mono DBRepairTool/bin/Debug/net48/DBRepairTool.exe
fi
