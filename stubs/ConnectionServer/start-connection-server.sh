#!/bin/bash
# Stand-in for the Connection server: starts the local PostgreSQL and creates (once) the login role
# unityadmin / UnityAdmin1 and the database "UnityDirDb" from UnityDirDb.sql. Running it twice is harmless.
set -e
cd "$(dirname "$0")"

sVersion=$(ls /etc/postgresql | sort -n | tail -1)
pg_ctlcluster "$sVersion" main status >/dev/null 2>&1 || pg_ctlcluster "$sVersion" main start

for i in $(seq 30); do pg_isready -q -h localhost && break; sleep 1; done

psqlAdmin() { su postgres -c "psql -v ON_ERROR_STOP=1 -tAc \"$1\""; }
[ "$(psqlAdmin "SELECT 1 FROM pg_roles WHERE rolname='unityadmin'")" = 1 ] ||
    psqlAdmin "CREATE ROLE unityadmin LOGIN PASSWORD 'UnityAdmin1'"
[ "$(psqlAdmin "SELECT 1 FROM pg_database WHERE datname='UnityDirDb'")" = 1 ] ||
    psqlAdmin "CREATE DATABASE \\\"UnityDirDb\\\" OWNER unityadmin"

PGOPTIONS=--client-min-messages=warning PGPASSWORD=UnityAdmin1 psql -q -v ON_ERROR_STOP=1 -h localhost -U unityadmin -d UnityDirDb -f UnityDirDb.sql
echo "Connection server stand-in ready: host localhost, user unityadmin, password UnityAdmin1, database UnityDirDb"
