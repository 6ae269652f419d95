#!/bin/bash
# Starts PostgreSQL on localhost (127.0.0.1):5432 (Debian's cluster tools, no systemd) and creates the CompanySearchEngine
# database anew, owned by role talrevan (password talrevan): schema, procedures, seed.sql, then every other
# seed*.sql of this folder. Run as root after `apt-get install postgresql postgresql-contrib`.
set -euo pipefail
cd "$(dirname "$0")"
ver=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$ver main " || pg_createcluster "$ver" main
pg_conftool "$ver" main set port 5432
pg_ctlcluster "$ver" main status >/dev/null || pg_ctlcluster "$ver" main start
as_postgres() { runuser -u postgres -- "$@"; }
as_postgres psql -q -v ON_ERROR_STOP=1 -c "do \$\$ begin
  if not exists (select from pg_roles where rolname = 'talrevan') then create role talrevan login; end if; end \$\$;
  alter role talrevan password 'talrevan'; grant pg_read_server_files, pg_write_server_files to talrevan;"
as_postgres dropdb --if-exists --force CompanySearchEngine
as_postgres createdb -O talrevan -E UTF8 -T template0 --locale=C.UTF-8 CompanySearchEngine
for f in schema.sql procedures.sql seed.sql $(ls seed?*.sql 2>/dev/null | sort); do
  PGPASSWORD=talrevan psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U talrevan -d CompanySearchEngine -f "$f"
done
echo "PostgreSQL ready: 127.0.0.1:5432 database CompanySearchEngine (talrevan/talrevan)"
