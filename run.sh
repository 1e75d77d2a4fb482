#!/usr/bin/env bash
# ./run.sh test    builds the program and its tests and runs them
# ./run.sh start   builds the program and opens the activation window
# Both first bring up a private MariaDB on 127.0.0.1:3306 with src/Activar_SYSALIX/schema.sql loaded
# (the server that the ConnectionString setting names), and Xvfb where no display is set; both end with the command.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
work=$(mktemp -d)
pids=
trap 'kill $pids 2>/dev/null; wait; rm -rf "$work"' EXIT

mariadb-install-db --user=root --datadir="$work/db" --auth-root-authentication-method=socket >"$work/db.log" 2>&1 ||
  { cat "$work/db.log" >&2; exit 1; }
mariadbd --user=root --datadir="$work/db" --socket="$work/sock" --port=3306 --bind-address=127.0.0.1 2>"$work/db.log" &
db=$!
pids=$db
until mariadb-admin --socket="$work/sock" -u root ping >/dev/null 2>&1; do
  kill -0 $db 2>/dev/null || { cat "$work/db.log" >&2; exit 1; }
  sleep 0.5
done
mariadb --socket="$work/sock" -u root < "$root/src/Activar_SYSALIX/schema.sql"

if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -nolisten tcp 2>/dev/null &
  pids="$pids $!"
  export DISPLAY=:99
  until [ -e /tmp/.X11-unix/X99 ]; do sleep 0.2; done
fi

case "${1:-}" in
  test)
    dotnet test "$root/tests/Activar_SYSALIX.Tests" ;;
  start)
    dotnet build "$root/src/Activar_SYSALIX" --nologo -v q
    mkdir "$work/app"
    cd "$work/app"
    # The installer's part: the open.est marker that Activar_Load checks; under Mono its Windows path is one file name here.
    touch 'C:\ZenleZo\funcionesc\open.est'
    mono "$root/src/Activar_SYSALIX/bin/Debug/net48/Activar_SYSALIX.exe" ;;
  *)
    echo "usage: $0 test|start" >&2
    exit 2 ;;
esac
