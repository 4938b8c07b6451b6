#!/usr/bin/env bash
# "bash run.sh test" builds dummyReader and runs its tests; "bash run.sh start" builds and starts it,
# with the Flow stand-in (stubs/flow) served on 127.0.0.1:8000. Both install what is missing and
# start a throwaway MariaDB on 127.0.0.1:3306 (data in /tmp/dummyReader-db) holding db/schema.sql
# in the database superticker, for the user Updater with the program's default password.
set -eu
cd "$(dirname "$0")"
mode=${1:-test}
need=""
for p in mono-complete xvfb mariadb-server; do dpkg -s $p >/dev/null 2>&1 || need="$need $p"; done
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

db=/tmp/dummyReader-db
sql() { mariadb -S $db/mysqld.sock -uroot "$@"; }
if ! sql -e 'SELECT 1' >/dev/null 2>&1; then
  rm -rf $db && mkdir -p $db
  mariadb-install-db --no-defaults --datadir=$db/data --user=root --lower-case-table-names=1 --skip-test-db >$db/install.log
  setsid mariadbd --no-defaults --datadir=$db/data --socket=$db/mysqld.sock --port=3306 --bind-address=127.0.0.1 \
    --user=root --lower-case-table-names=1 --log-error=$db/error.log </dev/null >/dev/null 2>&1 &
  for i in $(seq 60); do sql -e 'SELECT 1' >/dev/null 2>&1 && break; sleep 1; done
fi
[ "$mode" = test ] && sql -e 'DROP DATABASE IF EXISTS superticker'
sql <<'SQL'
CREATE DATABASE IF NOT EXISTS superticker CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'Updater'@'localhost' IDENTIFIED BY 'YOUR_DB_PASSWORD';
CREATE USER IF NOT EXISTS 'Updater'@'127.0.0.1' IDENTIFIED BY 'YOUR_DB_PASSWORD';
GRANT ALL ON superticker.* TO 'Updater'@'localhost', 'Updater'@'127.0.0.1';
SQL
sql superticker < db/schema.sql

export MONO_IOMAP=all
if [ "$mode" = start ]; then
  dotnet build src/dummyReader.csproj -v q -nologo
  (cd stubs/flow && exec python3 -m http.server 8000 --bind 127.0.0.1 >/dev/null 2>&1) &
  trap 'kill $!' EXIT
  mono src/bin/Debug/net48/dummyReader.exe
else
  dotnet build tests/dummyReader.Tests.csproj -v q -nologo
  packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
  xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/bin/Debug/net48/dummyReader.Tests.dll
fi
