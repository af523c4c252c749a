#!/usr/bin/env bash
# Starts the suite: ./run.sh (start, print the URLs, run until stopped) or ./run.sh test (start, run the tests, stop).
set -u
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
APPS="Appform Book Car Dotnet Helpdesk Portal ServiceDesk Vote Worklog bid edoc mould oa profile quote"
# Where each app opens (README's table): its address, or its first page where it has no default or login page.
URLS="Appform/ Book/ Car/ Dotnet/ Helpdesk/ Portal/Portal/Binn.ashx?id=N&guid=G ServiceDesk/ Vote/deny.aspx
Worklog/getpassword.aspx bid/ edoc/ mould/ oa/admin/UserTb_ad.aspx profile/ quote/Admin/ExcelTemplate.aspx"
PIDS=()
PGBIN=/usr/lib/postgresql/15/bin
PGPORT=5433
DB=helpdesk
STANDIN=$ROOT/stubs/SqlServer/bin/Release/net10.0/SqlServer.dll
# The test run gets a new database each time; a plain start keeps its data between starts.
PGDATA=/var/lib/postgresql/suite-$(echo "$ROOT" | cksum | cut -d' ' -f1)${1:+-$1}
mkdir -p "$RUN"
export MONO_IOMAP=all

log() { echo "[run] $*"; }

install_missing() {
    local need=()
    command -v mono >/dev/null || need+=(mono-complete)
    command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
    command -v nginx >/dev/null || need+=(nginx-light)
    command -v curl >/dev/null || need+=(curl)
    [ -x "$PGBIN/postgres" ] || need+=(postgresql)
    command -v slapd >/dev/null || need+=(slapd)
    command -v ldapadd >/dev/null || need+=(ldap-utils)
    /usr/bin/python3 -c "import aiosmtpd" 2>/dev/null || need+=(python3-aiosmtpd)
    if [ ${#need[@]} -gt 0 ]; then
        log "installing ${need[*]}"
        apt-get update -q >/dev/null && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}" >"$RUN/apt.log" 2>&1 \
            || { log "apt-get failed, see $RUN/apt.log"; exit 1; }
    fi
}

build() {
    log "building"
    dotnet build "$ROOT/stubs/SqlServer/SqlServer.csproj" -c Release -nologo -v q >"$RUN/build-standin.log" 2>&1 \
        || { tail -30 "$RUN/build-standin.log"; log "build of the SQL Server stand-in failed"; exit 1; }
    dotnet build "$ROOT/Suite.csproj" -c Release -nologo -v q >"$RUN/build.log" 2>&1 \
        || { tail -30 "$RUN/build.log"; log "build failed, see $RUN/build.log"; exit 1; }
}

start_db() {
    [ "${1:-}" = test ] && rm -rf "$PGDATA"
    if [ ! -f "$PGDATA/PG_VERSION" ]; then
        mkdir -p "$PGDATA" && chown postgres "$PGDATA"
        runuser -u postgres -- "$PGBIN/initdb" -D "$PGDATA" -A trust -U postgres -E UTF8 --locale=C.UTF-8 >"$RUN/initdb.log" 2>&1 \
            || { log "initdb failed, see $RUN/initdb.log"; exit 1; }
    fi
    runuser -u postgres -- "$PGBIN/pg_ctl" -D "$PGDATA" -o "-h 127.0.0.1 -p $PGPORT -k /tmp" -l "$PGDATA.log" -w start >/dev/null \
        || { log "PostgreSQL did not start, see $PGDATA.log"; exit 1; }
    PIDS+=($(head -1 "$PGDATA/postmaster.pid"))
    export TDS_LISTEN=127.0.0.1:1433 PG_CONN="Host=127.0.0.1;Port=$PGPORT;Username=postgres"
    local tables
    tables=$(psql -h 127.0.0.1 -p $PGPORT -U postgres -d $DB -tAc "select count(*) from pg_tables where schemaname='public'" 2>/dev/null)
    if [ "${tables:-0}" = 0 ]; then
        log "loading src/Helpdesk/app_data/$DB.sql into the empty database"
        dotnet "$STANDIN" --load "$ROOT/src/Helpdesk/app_data/$DB.sql" $DB >"$RUN/load.log" 2>&1 \
            || { tail -20 "$RUN/load.log"; log "loading failed, see $RUN/load.log"; exit 1; }
    fi
    dotnet "$STANDIN" >"$RUN/sqlserver.log" 2>&1 &
    PIDS+=($!)
}

# Active Directory stand-in: slapd on 127.0.0.1:3389 with the seed of stubs/ldap/ in a fresh data dir.
start_ldap() {
    local d=$RUN/ldap
    rm -rf "$d" && mkdir -p "$d"
    sed "s|@DIR@|$ROOT/stubs/ldap|; s|@DATA@|$d|g" "$ROOT/stubs/ldap/slapd.conf" >"$d/slapd.conf"
    slapadd -f "$d/slapd.conf" -l "$ROOT/stubs/ldap/seed.ldif" >"$RUN/slapd.log" 2>&1 \
        || { log "loading the directory seed failed, see $RUN/slapd.log"; exit 1; }
    slapd -f "$d/slapd.conf" -h ldap://127.0.0.1:3389/ -d 0 >>"$RUN/slapd.log" 2>&1 &
    PIDS+=($!)
}

# Mail stand-ins: SMTP on 127.0.0.1:2525 and EWS on 127.0.0.1:8025, both writing to .run/mail.log.
start_mail() {
    /usr/bin/python3 "$ROOT/stubs/mail/mailsink.py" "$RUN/mail.log" 2525 8025 >"$RUN/mailsink.log" 2>&1 &
    PIDS+=($!)
}

start_web() {
    local apps="" a
    for a in $APPS; do apps="$apps,/$a:$ROOT/src/$a/"; done
    # Mono's polling file watcher: inotify's 128 instances per user run out once every app is loaded, and the next
    # web.config change then kills the server. An app restart (its web.config changed) now and then still aborts Mono
    # while it unloads the app, so the server is started again whenever it ends, as a service manager would; it runs
    # in .run/, where Mono writes its crash reports.
    : >"$RUN/fastcgi.log"
    (
        cd "$RUN" || exit 1
        trap 'kill $web 2>/dev/null; exit 0' TERM
        while :; do
            MONO_MANAGED_WATCHER=enabled fastcgi-mono-server4 "/applications=${apps#,}" /socket=tcp:127.0.0.1:9000 >>"$RUN/fastcgi.log" 2>&1 &
            web=$!
            wait $web
            log "the web server ended (exit $?); starting it again" | tee -a "$RUN/fastcgi.log"
            sleep 1
        done
    ) &
    PIDS+=($!)
    cat >"$RUN/nginx.conf" <<NGX
user root;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 256; }
http {
    access_log off;
    client_max_body_size 50m;
    client_body_temp_path $RUN/nginx-body;
    fastcgi_temp_path $RUN/nginx-fastcgi;
    proxy_temp_path $RUN/nginx-proxy;
    uwsgi_temp_path $RUN/nginx-uwsgi;
    scgi_temp_path $RUN/nginx-scgi;
    server {
        listen 127.0.0.1:8080;
        # An app's address opens its default page, else its login page, as a default document does.
        location ~ /\$ {
            root $ROOT/src;
            index default.aspx Default.aspx login.aspx;
        }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_read_timeout 300;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
NGX
    nginx -c "$RUN/nginx.conf" -g "daemon off;" &
    PIDS+=($!)
}

wait_http() {
    local i
    for i in $(seq 1 120); do
        curl -s -o /dev/null -m 60 "http://127.0.0.1:8080/Vote/deny.aspx" && return 0
        sleep 1
    done
    log "the web server did not answer; see $RUN/fastcgi.log"; return 1
}

stop_all() {
    local p
    for p in "${PIDS[@]}"; do kill "$p" 2>/dev/null; done
    wait 2>/dev/null
}

install_missing
build
trap stop_all EXIT
start_db "${1:-}"
start_ldap
start_mail
start_web
wait_http || exit 1

if [ "${1:-}" = test ]; then
    dotnet test "$ROOT/tests/Tests.csproj" -nologo 2>&1 | tee "$RUN/test.log"
    code=${PIPESTATUS[0]}
    passed=$(grep -oP 'Passed:\s*\K\d+' "$RUN/test.log" | tail -1)
    failed=$(grep -oP 'Failed:\s*\K\d+' "$RUN/test.log" | tail -1)
    echo "${passed:-0} passed, ${failed:-0} failed"
    exit $code
fi

log "the suite is up; mail sent by the apps is in $RUN/mail.log; stop it with Ctrl+C"
for a in $URLS; do echo "  http://127.0.0.1:8080/$a"; done
wait
