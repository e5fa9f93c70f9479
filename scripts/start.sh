#!/usr/bin/env bash
# Starts the program: the services (scripts/setup.sh), fastcgi-mono-server4 and nginx on http://127.0.0.1:8080/
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh sylenix
cat > .data/nginx.conf <<CONF
pid $PWD/.data/nginx.pid;
error_log $PWD/.data/nginx-error.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:8080;
    location / {
      root $PWD/SyleNix.WebApi;
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
pkill -f fastcgi-mono-server4 || true
while pgrep -f fastcgi-mono-server4 >/dev/null; do sleep 0.2; done
nohup fastcgi-mono-server4 /applications=/:"$PWD/SyleNix.WebApi" /socket=tcp:127.0.0.1:9000 > .data/fastcgi.log 2>&1 &
if [ -f .data/nginx.pid ] && kill -0 "$(cat .data/nginx.pid)" 2>/dev/null; then
  nginx -c "$PWD/.data/nginx.conf" -s reload
else
  nginx -c "$PWD/.data/nginx.conf"
fi
echo "SyleNix back end: http://127.0.0.1:8080/"
