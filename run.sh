#!/usr/bin/env bash
# ./run.sh test  : installs what is missing, starts MariaDB with the order server, builds and runs the tests.
# ./run.sh start : the same setup, then builds and starts the program on the current DISPLAY.
set -euo pipefail
cd "$(dirname "$0")"
export LANG=ru_RU.UTF-8
OUT=src/bin/Debug/net48

install() {
    local missing=()
    for p in mono-devel xvfb xauth mariadb-server sqlite3 libsqlite3-0; do
        dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update
        DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
    fi
}

# The order server: MariaDB with the database and user that src/autorization.ini names.
database() {
    if ! mysqladmin ping >/dev/null 2>&1; then
        mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
        (mysqld_safe >/dev/null 2>&1 &)
        for _ in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
    fi
    local db user password
    db=$(sed -n 's/^Database=//p' src/autorization.ini)
    user=$(sed -n 's/^User=//p' src/autorization.ini)
    password=$(sed -n 's/^Password=//p' src/autorization.ini)
    mysql -uroot <<SQL
CREATE DATABASE IF NOT EXISTS $db CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$password';
CREATE USER IF NOT EXISTS '$user'@'127.0.0.1' IDENTIFIED BY '$password';
GRANT ALL ON $db.* TO '$user'@'localhost';
GRANT ALL ON $db.* TO '$user'@'127.0.0.1';
SQL
    mysql -uroot "$db" < src/orders.sql
}

case "${1:-}" in
    test)
        install
        database
        xvfb-run -a dotnet test tests --logger "console;verbosity=normal"
        ;;
    start)
        install
        database
        dotnet build src
        [ -f $OUT/price.db ] || cat src/price.sql stubs/sample_price.sql | sqlite3 $OUT/price.db
        [ -f $OUT/autorization.ini ] || cp src/autorization.ini $OUT/
        cd $OUT && exec mono OrderPRO.exe
        ;;
    *)
        echo "usage: $0 test|start" >&2
        exit 2
        ;;
esac
