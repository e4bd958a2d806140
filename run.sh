#!/usr/bin/env bash
# Builds and starts the program with its stand-ins: the CUPS-PDF printer as the default
# printer, and the seller API stand-in on 127.0.0.1, which the program's API address points at.
set -euo pipefail
cd "$(dirname "$0")"
port="${OZON_API_PORT:-8765}"

dotnet build SKLADm.slnx -v quiet -nologo

stubs/cups-pdf-printer.sh

# Seller API stand-in, stopped when the program exits.
mono stubs/OzonSellerApi/bin/Debug/net48/OzonSellerApi.exe "$port" &
server=$!
trap 'kill "$server"' EXIT

app=src/bin/Debug/net48
sed -i "s#<value>https\?://[^<]*</value>#<value>http://127.0.0.1:$port/</value>#" "$app/SKLADm.exe.config"
mono "$app/SKLADm.exe"
