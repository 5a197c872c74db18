#!/usr/bin/env bash
# Serves the site (laid out by tools/site/make-site.sh) under the virtual folder /TellMeMore, which the code expects
# (it cuts its URLs before "/TellMeMore"), on 127.0.0.1 with Debian's nginx-light in front of
# fastcgi-mono-server4 (xsp4 of Debian 12 does not start under Mono 6.8, see README).
#   tools/site/start-site.sh [SITE_DIR] [PORT]      start (default: <repo>/site, port 8080), wait until it answers
#   tools/site/start-site.sh stop [PORT]            stop the two servers started for PORT (by their pid files)
# FastCGI listens on 127.0.0.1:$((PORT+920)) (9000 for 8080) unless FASTCGI_PORT is set. Runtime files (nginx
# config, pid files, logs) go to ${SITE_RUN_DIR:-/tmp/tellmemore-site-PORT}. MONO_IOMAP=all: the code uses
# backslash paths and System.Web's path lookups (the .compiled map) become case-insensitive.
set -u
repo="$(cd "$(dirname "$0")/../.." && pwd)"

stop_servers() {
    local run="$1" f pid
    for f in "$run/nginx.pid" "$run/fastcgi.pid"; do
        [ -f "$f" ] || continue
        pid=$(cat "$f" 2>/dev/null)
        if [ -n "$pid" ] && kill -0 "$pid" 2>/dev/null; then
            kill "$pid" 2>/dev/null
            for _ in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        fi
        rm -f "$f"
    done
}

if [ "${1:-}" = "stop" ]; then
    port="${2:-8080}"
    stop_servers "${SITE_RUN_DIR:-/tmp/tellmemore-site-$port}"
    exit 0
fi

site="$(cd "${1:-$repo/site}" 2>/dev/null && pwd)" || { echo "no site folder: ${1:-$repo/site} (run tools/site/make-site.sh)" >&2; exit 1; }
port="${2:-8080}"
fcgi_port="${FASTCGI_PORT:-$((port + 920))}"
run="${SITE_RUN_DIR:-/tmp/tellmemore-site-$port}"
[ -f "$site/web.config" ] || { echo "$site has no web.config (run tools/site/make-site.sh)" >&2; exit 1; }

need=()
command -v nginx >/dev/null 2>&1 || [ -x /usr/sbin/nginx ] || need+=(nginx-light)
command -v fastcgi-mono-server4 >/dev/null 2>&1 || need+=(mono-fastcgi-server4)
command -v curl >/dev/null 2>&1 || need+=(curl)
if [ ${#need[@]} -gt 0 ]; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get install -y -qq "${need[@]}" >/dev/null 2>&1 ||
        { apt-get update -qq && apt-get install -y -qq "${need[@]}" >/dev/null; } || exit 1
fi
nginx_bin="$(command -v nginx || echo /usr/sbin/nginx)"

mkdir -p "$run/tmp"
stop_servers "$run"

# The stand-in for the maker's test server (stubs/TestServer), served under /activation, the path of the sample's
# activation_url (run-site.sh points that setting at this port); it reads the sample glossary through the content classes.
tests="$run/TestServer"
rm -rf "$tests" && cp -r "$repo/stubs/TestServer" "$tests" && mkdir -p "$tests/bin" &&
    sed -i "s#@REPO@#$repo#g" "$tests/web.config" &&
    cp "$site/bin/Selvivik.EditorialContent.Exploitation.dll" "$site/bin/Selvivik.Types.dll" "$tests/bin/" || exit 1

cat > "$run/nginx.conf" <<EOF
daemon off;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 256; }
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/tmp/body;
  fastcgi_temp_path $run/tmp/fastcgi;
  proxy_temp_path $run/tmp/proxy;
  client_max_body_size 64m;
  server {
    listen 127.0.0.1:$port;
    location = / { return 302 /TellMeMore/Default.aspx; }
    location = /TellMeMore { return 302 /TellMeMore/Default.aspx; }
    location ~ ^/activation(/.*)\$ {
      set \$in_tests \$1;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME $tests\$in_tests;
      fastcgi_pass 127.0.0.1:$fcgi_port;
    }
    location ~ ^/TellMeMore(/.*)\$ {
      set \$in_site \$1;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME $site\$in_site;
      fastcgi_read_timeout 300;
      fastcgi_pass 127.0.0.1:$fcgi_port;
    }
  }
}
EOF

export MONO_IOMAP=all
# Mono's file watchers take an inotify instance each (System.Web watches each folder of markup it compiles): past the
# user's limit (fs.inotify.max_user_instances, 128 on Debian), shared with every other process of that user, the next
# request that sets one up fails. The managed watcher polls instead and takes none.
export MONO_MANAGED_WATCHER=1
# ASP.NET shadow-copies bin/*.dll to a temporary folder: the native stand-ins (lib*.so, named by the *.dll.config
# dllmaps) are found through the library path instead of beside the copied assemblies.
export LD_LIBRARY_PATH="$site/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
# fastcgi-mono-server4 and nginx run in their own sessions so that they outlive this script.
setsid fastcgi-mono-server4 /applications=/TellMeMore:"$site"/,/activation:"$tests"/ /socket=tcp:127.0.0.1:"$fcgi_port" \
    /loglevels=Standard /logfile="$run/fastcgi.log" </dev/null >"$run/fastcgi.out" 2>&1 &
echo $! > "$run/fastcgi.pid"
setsid "$nginx_bin" -c "$run/nginx.conf" </dev/null >"$run/nginx.out" 2>&1 &
echo $! > "$run/nginx.pid"

# The first request compiles nothing (precompiled site) but starts the application: allow a few minutes.
for i in $(seq 1 ${SITE_WAIT:-180}); do
    code=$(curl -s -o /dev/null -w '%{http_code}' --max-time 60 "http://127.0.0.1:$port${SITE_WAIT_URL:-/TellMeMore/Default.aspx}" 2>/dev/null)
    case "$code" in
        502|503|504|000) ;;   # nginx is up, the application not yet
        *) echo "site $site answers on http://127.0.0.1:$port/TellMeMore/ (${SITE_WAIT_URL:-/TellMeMore/Default.aspx}: HTTP $code); logs in $run"; exit 0 ;;
    esac
    kill -0 "$(cat "$run/fastcgi.pid")" 2>/dev/null || { echo "fastcgi-mono-server4 stopped; see $run/fastcgi.out" >&2; cat "$run/fastcgi.out" >&2; exit 1; }
    kill -0 "$(cat "$run/nginx.pid")" 2>/dev/null || { echo "nginx stopped; see $run/nginx-error.log" >&2; cat "$run/nginx.out" "$run/nginx-error.log" >&2; exit 1; }
    sleep 1
done
echo "site did not answer on http://127.0.0.1:$port/ in time; logs in $run" >&2
exit 1
