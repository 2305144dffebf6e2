#!/bin/sh
# Makes the stand-in accounts database (SQLite) and the odbc.ini naming it as DSN SageLine50v24, in the
# folder given (default: this folder). Use it with ODBCSYSINI=<this folder> ODBCINI=<that folder>/odbc.ini.
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=$(mkdir -p "${1:-$here}" && cd "${1:-$here}" && pwd)
rm -f "$out/accounts.db"
# schema.sql and seed.sql first (its INSERTs name no columns): the parts' own schema-NNN.sql and seed-NNN.sql
# then add their columns, tables and rows.
for f in "$here"/schema.sql "$here"/seed.sql "$here"/schema-*.sql "$here"/seed-*.sql; do
  if [ -f "$f" ]; then sqlite3 "$out/accounts.db" < "$f"; fi
done
printf '[SageLine50v24]\nDriver=SQLite3\nDatabase=%s\n' "$out/accounts.db" > "$out/odbc.ini"
echo "$out/accounts.db"
