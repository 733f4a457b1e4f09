#!/usr/bin/env bash
# Runs the web site (out/WebSite, laid out by build.sh) on http://127.0.0.1:8080 (as root; running it again is fine):
# the SQL Server stand-in, Mono's FastCGI ASP.NET host (fastcgi-mono-server4) on 127.0.0.1:9000 and nginx in front
# of it, and waits until the login page answers. "site.sh stop" stops the host and nginx.
# nginx's files and the logs: /var/lib/scantosims-site; the event log (MONO_EVENTLOG_TYPE): out/EventLog.
set -euo pipefail
cd "$(dirname "$0")"
site=$PWD/out/WebSite
dir=/var/lib/scantosims-site
answers() { curl -s -o /dev/null -m 60 -w '%{http_code}' http://127.0.0.1:8080/Login.aspx | grep -q 200; }

if [ "${1:-start}" = stop ]; then
    pids=
    pid=$(cat $dir/fastcgi.pid 2>/dev/null) && grep -qa fastcgi-mono-server4 /proc/$pid/cmdline 2>/dev/null && kill $pid && pids=$pid
    pid=$(cat $dir/nginx.pid 2>/dev/null) && grep -qa nginx /proc/$pid/cmdline 2>/dev/null && kill $pid && pids="$pids $pid"
    for pid in $pids; do while [ -e /proc/$pid ]; do sleep 0.2; done; done
    rm -f $dir/fastcgi.pid
    exit 0
fi
if [ ! -x /usr/sbin/nginx ] || ! command -v fastcgi-mono-server4 >/dev/null || ! command -v curl >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq nginx mono-fastcgi-server4 curl >/dev/null
fi
[ -f $site/bin/ScanToSimsServer.dll ] || bash build.sh
bash stubs/SqlServer/start
answers && exit 0
mkdir -p $dir/tmp out/EventLog
if ! (exec 3<>/dev/tcp/127.0.0.1/9000) 2>/dev/null; then
    (cd $site; MONO_IOMAP=all MONO_EVENTLOG_TYPE="local:$PWD/../EventLog" LD_LIBRARY_PATH="$site/bin" \
        nohup fastcgi-mono-server4 /applications=/:$site/ /socket=tcp:127.0.0.1:9000 >$dir/fastcgi.log 2>&1 &
        echo $! >$dir/fastcgi.pid)
fi
cat >$dir/nginx.conf <<EOF
user root;
worker_processes 1;
pid $dir/nginx.pid;
error_log $dir/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $dir/nginx-access.log;
    client_body_temp_path $dir/tmp/body;
    proxy_temp_path $dir/tmp/proxy;
    fastcgi_temp_path $dir/tmp/fastcgi;
    uwsgi_temp_path $dir/tmp/uwsgi;
    scgi_temp_path $dir/tmp/scgi;
    client_max_body_size 100m;
    server {
        listen 127.0.0.1:8080;
        ignore_invalid_headers off; # the HP panel browser sends OXPd.UIContextId
        root $site;
        rewrite ^/SharpEmbedded/(.*)\$ /Embedded/Sharp/\$1; # the Sharp panel's address that Device Setup shows
        location / {
            index Login.aspx;
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
EOF
pid=$(cat $dir/nginx.pid 2>/dev/null) && grep -qa nginx /proc/$pid/cmdline 2>/dev/null || /usr/sbin/nginx -c $dir/nginx.conf
for i in $(seq 60); do answers && exit 0; sleep 2; done
echo "the site does not answer; see $dir/fastcgi.log" >&2
exit 1
