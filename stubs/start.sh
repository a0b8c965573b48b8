#!/usr/bin/env bash
# Starts the portal stand-in on a free loopback port, waits for it, runs the app (the Android head on the
# console screen) against it and stops the portal when the app ends. Arguments go to the app as its settings:
#   bash stubs/start.sh [NewWeb=false] [IsWoWch=true] [IsForEn=true] [IsLabor=true] [IsEvaluationTest=true] [PushFun=N] ...
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build SELDALIA.sln -v q -nologo -clp:"NoSummary;ErrorsOnly" >&2
port=$(python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
portal="http://127.0.0.1:$port"
dotnet stubs/PortalServer/bin/Debug/net10.0/PortalServer.dll --urls "$portal" >/tmp/seldalia-portal.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 1 100); do
    curl -s -o /dev/null "$portal/" && break
    sleep 0.2
done
export http_proxy="$portal" no_proxy="127.0.0.1,localhost"
dotnet SELDALIA/SELDALIA.Android/bin/Debug/net10.0/SELDALIA.Android.dll "portal=$portal" "$@"
