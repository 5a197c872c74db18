#!/bin/sh
# Creates the MariaDB database "tellmemore" (or $TMM_DB) used by the site (DatabaseType=MySql) and loads schema.sql.
# Run as root on a Debian machine: installs mariadb-server if missing, starts it on 127.0.0.1,
# drops and recreates the database "tellmemore" (no other database is touched), creates the user
# tellmemore/tellmemore for localhost and 127.0.0.1, and loads the tables and reference rows.
set -e
DIR=$(cd "$(dirname "$0")" && pwd)
DB="${TMM_DB:-tellmemore}"

if ! command -v mysqld >/dev/null 2>&1 && ! command -v mariadbd >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi

# Server settings: on 127.0.0.1 only. The SQL writes some table aliases in another case than it
# declares them; MariaDB accepts that only with lower_case_table_names=1 (all table names here are lower
# case already). MySql.Data 6.9.12 needs collation ids in SHOW COLLATION and no notes on the connection
# (it cannot read the utf8mb3 columns of SHOW WARNINGS).
CNF=/etc/mysql/mariadb.conf.d/60-tellmemore.cnf
[ -d /etc/mysql/mariadb.conf.d ] || CNF=/etc/mysql/conf.d/60-tellmemore.cnf
mkdir -p "$(dirname "$CNF")"
WANT=$(printf "[mysqld]\nbind-address = 127.0.0.1\nlower_case_table_names = 1\nold_mode = UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS\ninit_connect = 'SET SESSION sql_notes = 0'")
CHANGED=0
if [ "$(cat "$CNF" 2>/dev/null)" != "$WANT" ]; then
    echo "$WANT" > "$CNF"
    CHANGED=1
fi

start_server() {
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    if ! service mariadb start >/dev/null 2>&1; then
        mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 &
    fi
    i=0
    until mysqladmin ping >/dev/null 2>&1; do
        i=$((i + 1))
        [ "$i" -gt 60 ] && { echo "MariaDB did not start" >&2; exit 1; }
        sleep 1
    done
}

if mysqladmin ping >/dev/null 2>&1; then
    if [ "$CHANGED" = 1 ]; then
        # restart once so that the settings above take effect
        service mariadb stop >/dev/null 2>&1 || mysqladmin shutdown
        i=0
        while mysqladmin ping >/dev/null 2>&1; do
            i=$((i + 1)); [ "$i" -gt 60 ] && { echo "MariaDB did not stop" >&2; exit 1; }; sleep 1
        done
        start_server
    fi
else
    start_server
fi

mysql <<SQL
DROP DATABASE IF EXISTS $DB;
CREATE DATABASE $DB CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'tellmemore'@'localhost' IDENTIFIED BY 'tellmemore';
CREATE USER IF NOT EXISTS 'tellmemore'@'127.0.0.1' IDENTIFIED BY 'tellmemore';
GRANT ALL PRIVILEGES ON $DB.* TO 'tellmemore'@'localhost';
GRANT ALL PRIVILEGES ON $DB.* TO 'tellmemore'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL

mysql "$DB" < "$DIR/schema.sql"
echo "Database $DB loaded from $DIR/schema.sql"
