#!/usr/bin/env bash
# Starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:1433 with the database file
# data/musicfiles.db, made from src/musicfiles.sql when it is new, then the program under mono.
set -e
cd "$(dirname "$0")"
dotnet build src --nologo -v q
dotnet build stubs/SqlServer --nologo -v q
mkdir -p data
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll data/musicfiles.db src/musicfiles.sql 1433 &
server=$!
trap 'kill $server' EXIT
until (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null; do sleep 0.2; done
mono src/bin/Debug/net48/mp3SortMoveAndDiff.exe
