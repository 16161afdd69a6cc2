#!/usr/bin/env bash
# Builds, starts the records server stand-in, runs the extractor against it with stubs/school.json
# (trusting the stand-in's certificate through SSL_CERT_FILE), then stops the server.
set -u
cd "$(dirname "$0")/.."
dotnet build ISAMSExtractor.slnx -v q --nologo > /dev/null || exit 1
rm -f stubs/RecordsServer/cert.pem
log=$(mktemp)
dotnet stubs/RecordsServer/bin/Debug/net10.0/RecordsServer.dll > "$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; wait $server; rm -f "$log"' EXIT
until grep -q 'on https' "$log"; do
    kill -0 $server 2>/dev/null || { cat "$log"; exit 1; }
    sleep 0.2
done
cd stubs && SSL_CERT_FILE="$PWD/RecordsServer/cert.pem" dotnet run --project ../Extractor --no-build
