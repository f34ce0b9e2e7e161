#!/usr/bin/env bash
# Starts TorlaTro as a user would, against the LiveConnect stand-in:
# builds, starts the stand-in on 127.0.0.1 (port LIVECONNECT_PORT, default 8443), trusts its certificate
# for Mono, then runs the program (under xvfb-run when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
port=${LIVECONNECT_PORT:-8443}
dotnet build TorlaTro/TorlaTro.csproj -v q -nologo
mkdir -p out/liveconnect
python3 stubs/liveconnect/server.py --port "$port" --out out/liveconnect &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do
  (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
  sleep 0.2
done
cert-sync --quiet --user stubs/liveconnect/cert.pem
echo "LiveConnect URL to enter at first start: localhost:$port (users: OPER1, OPER2)"
# Printing: CUPS with the cups-pdf printer (needs root the first time; pages go to ~/PDF).
stubs/pdf-printer.sh || echo "CUPS PDF printer not set up; printing will fail"
# Stand-ins for the Windows programs the program starts (notepad.exe, MSINFO32.EXE).
export PATH="$PWD/stubs/programs:$PATH"
run=(mono TorlaTro/bin/Debug/net48/TorlaTro.exe)
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a "${run[@]}")
MONO_IOMAP=all "${run[@]}"
