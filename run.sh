#!/usr/bin/env bash
# ./run.sh start: builds, starts the SQL Server stand-in, fastcgi-mono-server4 for src/ and nginx on
#                 127.0.0.1:8080 (also serving the Google Maps stand-in at /maps/), prints the address.
# ./run.sh stop:  stops them.
# ./run.sh test:  starts them, runs all tests and stops them again.
set -e
cd "$(dirname "$0")"
root=$PWD
run=/tmp/busmap

wait_port() {
    for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/$1) 2>/dev/null && return; sleep 0.2; done
    echo "nothing listens on 127.0.0.1:$1" >&2; return 1
}

start() {
    dotnet build src --nologo -v q
    mkdir -p $run
    python3 stubs/sqlserver.py > $run/sqlserver.log 2>&1 & echo $! > $run/sqlserver.pid
    fastcgi-mono-server4 /applications=/:$root/src /socket=tcp:127.0.0.1:9000 > $run/fastcgi.log 2>&1 & echo $! > $run/fastcgi.pid
    cat > $run/nginx.conf <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
    include /etc/nginx/mime.types;
    access_log off;
    server {
        listen 127.0.0.1:8080;
        location /maps/ { alias $root/stubs/maps/; }
        location / {
            root $root/src;
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
    nginx -p $run -c $run/nginx.conf
    wait_port 1433; wait_port 9000; wait_port 8080
    echo "http://127.0.0.1:8080/GUI/PCWebPackage/DefaultU.aspx"
}

stop() {
    [ -f $run/nginx.pid ] && nginx -p $run -c $run/nginx.conf -s stop 2>/dev/null || true
    for name in sqlserver fastcgi; do
        [ -f $run/$name.pid ] && kill $(cat $run/$name.pid) 2>/dev/null || true
        rm -f $run/$name.pid
    done
    for port in 1433 9000 8080; do
        for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null || break; sleep 0.2; done
    done
}

case "$1" in
    start) start ;;
    stop) stop ;;
    test) start; trap stop EXIT; dotnet test tests --nologo ;;
    *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
