#!/usr/bin/env bash
# ./run.sh       installs what is missing, loads the database if it is not there, builds and
#                serves the site at http://127.0.0.1:8080/ until Ctrl-C.
# ./run.sh test  the same on a freshly loaded database, then runs tests/ and stops.
set -e
cd "$(dirname "$0")"
missing=""
for package in mono-fastcgi-server4 mono-mcs nginx mariadb-server netcat-openbsd; do
  dpkg -s $package > /dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
service mariadb start
if [ "$1" = test ] || ! mysql -e "USE nexo" 2> /dev/null; then
  mysql -e "DROP DATABASE IF EXISTS nexo; CREATE DATABASE nexo;
    CREATE USER IF NOT EXISTS nexo@'127.0.0.1' IDENTIFIED BY 'nexo'; GRANT ALL ON nexo.* TO nexo@'127.0.0.1';"
  mysql nexo < db/nexo.sql
  mysql nexo < stubs/sample-data.sql
fi
dotnet build src/NexoWebInterop.csproj
fastcgi-mono-server4 /applications=/:$PWD/src/ /socket=tcp:127.0.0.1:9000 &
pids=$!
trap 'kill $pids' EXIT
nginx -c $PWD/nginx.conf -g "daemon off;" &
pids="$pids $!"
curl -sf --retry 60 --retry-connrefused --retry-delay 2 -o /dev/null http://127.0.0.1:8080/cdxrep60.aspx
if [ "$1" = test ]; then
  dotnet test tests
else
  # the socket service's stand-in: prints each request line it gets
  nc -lk 127.0.0.1 $(grep -o 'socket_service_port" value="[0-9]*' src/web.config | grep -o '[0-9]*$') &
  pids="$pids $!"
  echo "Serving http://127.0.0.1:8080/ (Ctrl-C stops)"
  wait
fi
