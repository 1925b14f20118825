#!/usr/bin/env bash
# Serves the page (src/, http://localhost:8080/Default.aspx) and the dealer services' stand-in
# (stubs/, port 8081) until stopped; stopping it stops both.
cd "$(dirname "$0")" || exit 1
fastcgi-mono-server4 "/applications=*:8080:/:$PWD/src,*:8081:/:$PWD/stubs" /socket=tcp:127.0.0.1:9000 &
pids=$!
nginx -p "$PWD" -c nginx.conf -g 'daemon off;' &
pids="$pids $!"
trap 'kill $pids 2>/dev/null' EXIT
trap exit INT TERM
wait -n
