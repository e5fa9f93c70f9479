#!/usr/bin/env bash
# Installs what is missing, builds the solution and starts the services the program uses:
# PostgreSQL with database $1 (its schema loaded when it is new; "fresh" as $2 makes it anew),
# mosquitto on 127.0.0.1:1883 and the Modbus device stand-in on 127.0.0.1:5020.
set -euo pipefail
cd "$(dirname "$0")/.."
DB=${1:-sylenix}
if ! command -v mono >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null \
  || ! command -v mosquitto_sub >/dev/null || ! command -v pg_ctlcluster >/dev/null || [ ! -d /usr/lib/mono/gac/System.Web.Mvc ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light \
    libmono-system-web-mvc3.0-cil postgresql mosquitto mosquitto-clients
fi
dotnet build SyleNix.slnx
mkdir -p .data

service postgresql start
as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtAc "$1"; }
[ "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'sylenix'")" = 1 ] || as_postgres "CREATE ROLE sylenix LOGIN PASSWORD 'sylenix'"
[ "${2:-}" = fresh ] && as_postgres "DROP DATABASE IF EXISTS $DB"
if [ "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = '$DB'")" != 1 ]; then
  as_postgres "CREATE DATABASE $DB OWNER sylenix"
  PGPASSWORD=sylenix psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U sylenix -d "$DB" -f SyleNix.Model/schema.sql
fi

pgrep -x mosquitto >/dev/null || mosquitto -d
if ! pgrep -f ModbusDevice.exe >/dev/null; then
  nohup mono stubs/ModbusDevice/bin/Debug/net48/ModbusDevice.exe 5020 1:100=12.345 2:200=0.85 > .data/modbus.log 2>&1 &
fi
