#!/usr/bin/env bash
# Starts the game server stand-in, runs the example against it (showing the windows named as
# arguments), then stops the server.
set -e
cd "$(dirname "$0")"
dotnet build stubs/GameServer -v q --nologo
dotnet build example -v q --nologo
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll &
server=$!
trap 'kill $server' EXIT
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll "$@"
