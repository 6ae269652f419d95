#!/bin/bash
# Starts the server side on 127.0.0.1: the PostgreSQL database (Talrevan.Business.Application/Database/start-db.sh, run as root), the
# SMS/phone gateway stand-in (stubs/SmsGateway, port 18081) and the web services (port 18080, or --port N).
# Builds the host, the web services and the gateway into <root>/bin/ first (the web root's bin/ links there).
set -euo pipefail
export LANG=${LANG:-C.UTF-8}  # the SMS text is sent in the locale's encoding
cd "$(dirname "$0")/.."
dotnet build -v q --nologo Talrevan.WebHost/Talrevan.WebHost.csproj
dotnet build -v q --nologo stubs/SmsGateway/SmsGateway.csproj
bash Talrevan.Business.Application/Database/start-db.sh
mono bin/SmsGateway.exe --port 18081 --outbox bin/sms-outbox.txt &
exec mono bin/Talrevan.WebHost.exe "$@"
