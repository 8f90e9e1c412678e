#!/usr/bin/env bash
# Starts the game server stand-in on 127.0.0.1 unless one listens on the port already, then the game with its
# requests pointed at it.
set -euo pipefail
cd "$(dirname "$0")"
port=${GAME_SERVER_PORT:-8020}
dotnet build Game.sln --nologo -v q >/dev/null
if ! (: </dev/tcp/127.0.0.1/$port) 2>/dev/null; then
	GAME_SERVER_PORT=$port dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 2>/dev/null &
	server=$!
	trap 'kill $server 2>/dev/null' EXIT
	sleep 1
fi
http_proxy=http://127.0.0.1:$port dotnet bin/Debug/net10.0/Game.dll
