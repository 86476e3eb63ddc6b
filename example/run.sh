#!/usr/bin/env bash
# Starts the app as a user would: the content server stand-in (stubs/content) on 127.0.0.1, then
# the phone host (example/Guide.Phone) pointed at it; commands are read from standard input.
here=$(cd "$(dirname "$0")/.." && pwd)
port=${GUIDE_CONTENT_PORT:-8765}
bash "$here/stubs/content/serve.sh" "$port" >/dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
dotnet build -v q -nologo "$here/example/Guide.Phone" >/dev/null || exit 1
for _ in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
GUIDE_CONTENT_URL="http://127.0.0.1:$port/" dotnet "$here/example/Guide.Phone/bin/Debug/net10.0/Guide.Phone.dll"
