#!/bin/bash
# Lays out a server's install folder (bin/mysqld.exe and bin/mysql.exe are MariaDB's server and
# client) and a data folder with my.ini, creates the data files with root's password, and leaves
# the server running (1) or stopped (0).
# usage: mkserver.sh <folder> <port> <root password> <1|0>
set -e
inst=$1/install; data=$1/data; port=$2; pw=$3
mkdir -p "$inst/bin" "$data/Data"
ln -sf "$(command -v mariadbd || echo /usr/sbin/mariadbd)" "$inst/bin/mysqld.exe"
ln -sf "$(command -v mariadb)" "$inst/bin/mysql.exe"
cat > "$data/my.ini" <<INI
[mysqld]
port=$port
bind-address=127.0.0.1
datadir=$data/Data
socket=$data/mysql.sock
pid-file=$data/mysql.pid
user=$(id -un)
INI
mariadb-install-db --defaults-file="$data/my.ini" --auth-root-authentication-method=normal >/dev/null 2>&1
"$inst/bin/mysqld.exe" --defaults-file="$data/my.ini" >/dev/null 2>&1 &
for i in $(seq 100); do mariadb --socket="$data/mysql.sock" -uroot -e "select 1" >/dev/null 2>&1 && break; sleep 0.2; done
mariadb --socket="$data/mysql.sock" -uroot -e "ALTER USER root@localhost IDENTIFIED BY '$pw'; ALTER USER root@'127.0.0.1' IDENTIFIED BY '$pw';"
if [ "$4" = 0 ]; then kill "$(cat "$data/mysql.pid")"; while [ -e "$data/mysql.sock" ]; do sleep 0.2; done; fi
