#!/usr/bin/env bash
# Builds WELRINIX, creates what it needs (database, upload and mail folders) and serves it on
# http://127.0.0.1:$PORT/ (default 8080) with nginx in front of fastcgi-mono-server4, until
# stopped.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}
SITE=$PWD/src

dotnet build src/WELRINIX.csproj
mkdir -p src/App_Data/Mail src/Uploads/Photo src/Uploads/Video src/Uploads/Audio
[ -f src/App_Data/WELRINIX.db ] || sqlite3 src/App_Data/WELRINIX.db < src/App_Data/schema.sql

RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<EOF
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
  access_log off;
  client_max_body_size 50m;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi;
  scgi_temp_path $RUN/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
EOF

trap 'kill $(jobs -p) 2>/dev/null' EXIT
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FCGI_PORT" &
nginx -c "$RUN/nginx.conf" -g 'daemon off;' &
echo "WELRINIX: http://127.0.0.1:$PORT/"
wait
