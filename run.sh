#!/usr/bin/env bash
# Starts the game server stand-in on 127.0.0.1, then the game with its requests pointed at it.
set -euo pipefail
cd "$(dirname "$0")"
port=${GAME_SERVER_PORT:-8020}
dotnet build Game.sln --nologo -v q >/dev/null
GAME_SERVER_PORT=$port dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 2>/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
http_proxy=http://127.0.0.1:$port dotnet bin/Debug/net10.0/Game.dll
