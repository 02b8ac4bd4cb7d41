#!/usr/bin/env bash
# ./run.sh test: builds, starts the SQL Server stand-in, runs all tests and stops what it started.
set -e
cd "$(dirname "$0")"
run=/tmp/busmap

wait_port() {
    for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/$1) 2>/dev/null && return; sleep 0.2; done
    echo "nothing listens on 127.0.0.1:$1" >&2; return 1
}

start() {
    dotnet build src --nologo -v q
    mkdir -p $run
    python3 stubs/sqlserver.py > $run/sqlserver.log 2>&1 & echo $! > $run/sqlserver.pid
    wait_port 1433
}

stop() {
    for name in sqlserver; do
        [ -f $run/$name.pid ] && kill $(cat $run/$name.pid) 2>/dev/null || true
        rm -f $run/$name.pid
    done
}

case "$1" in
    test) start; trap stop EXIT; dotnet test tests --nologo ;;
    *) echo "usage: $0 test" >&2; exit 2 ;;
esac
