#!/usr/bin/env bash
# Builds the site library and starts the whole site on 127.0.0.1:
# MariaDB (a new data folder is made and loaded from db/), memcached, fastcgi-mono-server4, nginx, and the stand-ins of stubs/.
#   PORT     the site's port (default 8000); the services take the next ports
#   RUN_DIR  where data, logs and pid files go (default ./run)
#   ./start.sh stop   stops what the same RUN_DIR started
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8000}
RUN_DIR=$(mkdir -p "${RUN_DIR:-$ROOT/run}" && cd "${RUN_DIR:-$ROOT/run}" && pwd)
export DB_PORT=$((PORT + 1)) MEMCACHED_PORT=$((PORT + 2)) FCGI_PORT=$((PORT + 3)) RUN_DIR PORT

stop() {
  for f in "$RUN_DIR"/*.pid; do
    [ -f "$f" ] || continue
    kill "$(cat "$f")" 2>/dev/null || true
    rm -f "$f"
  done
  sleep 1
}
stop
[ "$1" = stop ] && exit 0

# the library, and the native captcha drawer
(cd "$ROOT/lib" && dotnet build -nologo -v q -c Release) >"$RUN_DIR/build.log" 2>&1 || { cat "$RUN_DIR/build.log"; exit 1; }
gcc -shared -fPIC -O2 -o "$ROOT/src/bin/libPictureGenerator.so" "$ROOT/stubs/PictureGenerator.c"

# MariaDB
if [ ! -d "$RUN_DIR/db" ]; then
  mariadb-install-db --no-defaults --user=root --datadir="$RUN_DIR/db" --auth-root-authentication-method=normal >"$RUN_DIR/db-install.log" 2>&1
  NEW_DB=1
fi
mariadbd --no-defaults --user=root --datadir="$RUN_DIR/db" --socket="$RUN_DIR/db.sock" --port=$DB_PORT --bind-address=127.0.0.1 \
  --pid-file="$RUN_DIR/mariadb.pid" --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci --skip-log-bin \
  >"$RUN_DIR/mariadb.log" 2>&1 &
for i in $(seq 60); do mariadb --no-defaults -uroot --socket="$RUN_DIR/db.sock" -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
if [ -n "$NEW_DB" ]; then
  mariadb --no-defaults -uroot --socket="$RUN_DIR/db.sock" -e "CREATE DATABASE videoshow CHARACTER SET utf8mb4; CREATE USER 'site'@'127.0.0.1' IDENTIFIED BY 'site'; GRANT ALL ON videoshow.* TO 'site'@'127.0.0.1';"
  for f in "$ROOT"/db/*.sql; do
    mariadb --no-defaults -uroot --socket="$RUN_DIR/db.sock" --default-character-set=utf8mb4 videoshow <"$f" || { echo "db: $f failed"; exit 1; }
  done
fi

# memcached
memcached -u root -l 127.0.0.1 -p $MEMCACHED_PORT -U 0 -P "$RUN_DIR/memcached.pid" -d

# the stand-ins of stubs/
for f in "$ROOT"/stubs/*Server.cs; do
  [ -f "$f" ] || continue
  name=$(basename "$f" .cs)
  mcs -nologo -r:System.Web.dll -out:"$RUN_DIR/$name.exe" "$f"
  mono "$RUN_DIR/$name.exe" >"$RUN_DIR/$name.log" 2>&1 &
  echo $! >"$RUN_DIR/$name.pid"
done

# the site
export LD_LIBRARY_PATH="$ROOT/src/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" MONO_IOMAP=all
cd "$ROOT"   # folder settings in Web.config (e.g. headpic) are relative to the worktree
fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:$FCGI_PORT >"$RUN_DIR/fastcgi.log" 2>&1 &
echo $! >"$RUN_DIR/fastcgi.pid"
cat >"$RUN_DIR/nginx.conf" <<CONF
daemon on;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events {}
http {
  access_log $RUN_DIR/nginx-access.log;
  client_body_temp_path $RUN_DIR/nginx-body;
  fastcgi_temp_path $RUN_DIR/nginx-fastcgi;
  client_max_body_size 20m;
  fastcgi_read_timeout 600s;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR"
for i in $(seq 60); do case $(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/") in 000|502) sleep 1;; *) break;; esac; done
echo "site: http://127.0.0.1:$PORT/"
