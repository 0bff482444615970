#!/usr/bin/env bash
# Builds the site and starts it: the SQL Server stand-in (stubs/SqlServerStandIn) on 127.0.0.1:1433,
# fastcgi-mono-server4 on the web root (ZenvoTro.Kblog.Web) and nginx on 127.0.0.1:8080.
#   bash run.sh        serve until Ctrl+C (database: .run/Kblog.db)
#   bash run.sh test   start on a fresh database, run the tests, stop
set -euo pipefail
cd "$(dirname "$0")"
web=$PWD/ZenvoTro.Kblog.Web
run=$PWD/.run
mkdir -p "$run"
dotnet build tests --nologo -v q
dotnet build stubs/SqlServerStandIn --nologo -v q
apps=/:$web
# The tests also reach the site as the virtual directory /vdir.
if [ "${1:-}" = test ]; then rm -f "$run/Kblog.db"; apps=$apps,/vdir:$web; fi
trap 'kill $(jobs -p) 2>/dev/null || true' EXIT
dotnet stubs/SqlServerStandIn/bin/Debug/net10.0/SqlServerStandIn.dll 1433 "$run/Kblog.db" "$web/App_Data/Kblog.sql" &
fastcgi-mono-server4 /applications="$apps" /socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -p "$run" -c "$run/nginx.conf" &
for port in 1433 9000 8080; do
    until (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.5; done
done
if [ "${1:-}" = test ]; then
    dotnet test tests --no-build --nologo
else
    echo "Serving http://127.0.0.1:8080/Default.aspx (admin: /Admin/Default.aspx); Ctrl+C stops it."
    wait
fi
