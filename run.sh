#!/bin/bash
# 启动站点: 编译, 数据库不存在时由 App_Data/lbnews.sql 建立, 再在 127.0.0.1 上启动
# fastcgi-mono-server4 (ASP.NET) 与 nginx (静态文件, *.aspx/*.ascx/*.axd 转给 fastcgi)。
# 设置: PORT (默认 8080), FCGI_PORT (默认 PORT+1), SITE (站点根, 默认 src/), NOBUILD=1 不编译。
# 收到 TERM/INT 时停止两者。
set -e
here=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT+1))}
SITE=$(cd "${SITE:-$here/src}" && pwd)
[ -n "$NOBUILD" ] || dotnet build "$here/src/Lb_news.csproj" -nologo -v q
[ -f "$SITE/App_Data/lbnews.db" ] || sqlite3 "$SITE/App_Data/lbnews.db" < "$SITE/App_Data/lbnews.sql"
run=$(mktemp -d /tmp/lbnews-run.XXXXXX)
chmod 755 "$run"
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_max_body_size 10m;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi;
  scgi_temp_path $run/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    index index.aspx;
    location ~ (/App_Data/|/bin/|/obj/|\.cs$|\.config$|\.csproj$|\.asax$) { return 403; }
    location ~ \.(aspx|ascx|axd)$ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT > "$run/fastcgi.log" 2>&1 &
fcgi=$!
nginx -c "$run/nginx.conf" -g 'daemon off;' &
ngx=$!
trap 'kill $fcgi $ngx 2>/dev/null; wait; rm -rf "$run"; exit' TERM INT
echo "http://127.0.0.1:$PORT/index.aspx"
wait
