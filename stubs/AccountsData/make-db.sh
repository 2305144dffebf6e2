#!/bin/sh
# Makes the stand-in accounts database (SQLite) and the odbc.ini naming it as DSN SageLine50v24, in the
# folder given (default: this folder). Use it with ODBCSYSINI=<this folder> ODBCINI=<that folder>/odbc.ini.
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=$(mkdir -p "${1:-$here}" && cd "${1:-$here}" && pwd)
rm -f "$out/accounts.db"
for f in "$here"/schema*.sql "$here"/seed*.sql; do sqlite3 "$out/accounts.db" < "$f"; done
printf '[SageLine50v24]\nDriver=SQLite3\nDatabase=%s\n' "$out/accounts.db" > "$out/odbc.ini"
echo "$out/accounts.db"
