#!/usr/bin/env bash
# Serves LorvoNor at http://127.0.0.1:$PORT/lorvonor/ (PORT defaults to 8080) with nginx in front of
# fastcgi-mono-server4, in the foreground until stopped. Builds the assemblies of web/bin when they are
# missing. Its config, socket and logs live in .run/ (not tracked); no system nginx config is touched.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
run=$root/.run/$port

if [ ! -f "$root/web/bin/TrafInsp.dll" ] || [ ! -f "$root/web/bin/LorvoNor.Resources.dll" ]; then
  dotnet build "$root/Resources/Resources.csproj" -nologo -v q
  dotnet build "$root/stubs/TrafInsp/TrafInsp.csproj" -nologo -v q
fi

mkdir -p "$run/tmp"
rm -f "$run/fastcgi.sock"
user=""
[ "$(id -u)" = 0 ] && user="user root;"
cat > "$run/nginx.conf" <<NGINX
$user
worker_processes 1;
daemon off;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/tmp/body;
  fastcgi_temp_path $run/tmp/fastcgi;
  proxy_temp_path $run/tmp/proxy;
  uwsgi_temp_path $run/tmp/uwsgi;
  scgi_temp_path $run/tmp/scgi;
  server {
    listen 127.0.0.1:$port;
    location = /lorvonor { return 301 /lorvonor/; }
    rewrite ^(/lorvonor/(.*/)?)\$ \$1Default.aspx last;
    location /lorvonor/ {
      alias $root/web/;
      fastcgi_pass unix:$run/fastcgi.sock;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO \$fastcgi_script_name;
      fastcgi_param SCRIPT_FILENAME \$request_filename;
    }
  }
}
NGINX

pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT INT TERM
TMPDIR="$run/tmp" fastcgi-mono-server4 /applications=/lorvonor:"$root/web" /socket=unix /filename="$run/fastcgi.sock" \
  /loglevels=Standard /logfile="$run/fastcgi.log" &
pids+=($!)
while [ ! -S "$run/fastcgi.sock" ]; do sleep 0.2; done
nginx -c "$run/nginx.conf" -p "$run" &
pids+=($!)
echo "LorvoNor: http://127.0.0.1:$port/lorvonor/"
wait -n
