#!/usr/bin/env bash
# Sourced by start.sh and test.sh: starts the four stand-ins on 127.0.0.1 and stops them again.
#   SQL Server 14333, trace-code gateway 18701, manufacturer platform 18702, registration server 18703
STANDIN_PIDS=()

start_standins() {
    local stubs name
    stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
    for name in sqlserver alihealth norrirex licence; do
        python3 "$stubs/$name/server.py" 2>>"${STANDIN_LOG:-/tmp/standins.log}" &
        STANDIN_PIDS+=($!)
    done
    python3 - <<'PY'
import socket, time
for port in (14333, 18701, 18702, 18703):
    for _ in range(100):
        try:
            socket.create_connection(('127.0.0.1', port), 0.2).close()
            break
        except OSError:
            time.sleep(0.1)
    else:
        raise SystemExit('stand-in on port %d did not start' % port)
PY
}

stop_standins() {
    kill "${STANDIN_PIDS[@]}" 2>/dev/null
    wait "${STANDIN_PIDS[@]}" 2>/dev/null || true
}
