#!/usr/bin/env bash
# Installs what is missing, builds the screen, creates the database once (build/uid02106a.db) and
# serves the screen on 127.0.0.1:8080: fastcgi-mono-server4 (127.0.0.1:9000) behind nginx.
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
need=""
for tool in mono:mono-devel fastcgi-mono-server4:mono-fastcgi-server4 nginx:nginx sqlite3:sqlite3; do
  command -v "${tool%%:*}" >/dev/null || need="$need ${tool#*:}"
done
[ -f /usr/lib/mono/4.5/System.Web.dll ] || need="$need libmono-system-web4.0-cil"
[ -f /usr/lib/mono/4.5/Mono.Data.Sqlite.dll ] || need="$need libmono-sqlite4.0-cil"
if [ -n "$need" ]; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
dotnet build src/UID02106A.csproj
mkdir -p build/site/bin build/tmp
cp web/web.config build/site/
cp src/bin/Debug/net48/*.dll build/site/bin/
[ -f build/uid02106a.db ] || cat db/*.sql stubs/*.sql | sqlite3 build/uid02106a.db
fastcgi-mono-server4 /applications=/:"$root/build/site" /socket=tcp:127.0.0.1:9000 > build/fastcgi.log 2>&1 &
echo $! > build/fastcgi.pid
nginx -p "$root/build/" -c "$root/web/nginx.conf"
echo "Open http://127.0.0.1:8080/UID02106A.aspx?ZZLiveBlock=LB-ADMIN"
echo "Stop both servers: kill \$(cat build/fastcgi.pid) \$(cat build/nginx.pid)"
