#!/usr/bin/env bash
# Starts the sign-in stand-in (server.py) in the background on the port of the Authority setting in
# src/App.config, with a self-signed certificate for localhost that Mono is told to trust. Each certificate
# gets a subject of its own: Mono's store files certificates by subject, and cert-sync drops a file that a
# new certificate of the same subject has just replaced.
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=$(grep -o 'https://localhost:[0-9]*' "$here/../../src/App.config" | head -n 1 | cut -d: -f3)
if [ ! -f "$here/cert.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj "/CN=localhost/OU=$(date +%s%N)" -addext subjectAltName=DNS:localhost \
    -keyout "$here/key.pem" -out "$here/cert.pem" 2>/dev/null
fi
cert-sync --user "$here/cert.pem" >/dev/null
python3 "$here/server.py" "$port" "$here/cert.pem" "$here/key.pem" &
for i in $(seq 50); do
  (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && exit 0
  sleep 0.1
done
echo "the sign-in stand-in did not start on port $port" >&2
exit 1
