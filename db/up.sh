#!/bin/bash
# Starts MariaDB without systemd when it isn't running yet, then loads the schema.
set -e
if ! mysqladmin ping --silent >/dev/null 2>&1; then
  # A server left from an earlier run may still hold the pid file, the socket or the data files.
  pkill -9 -x mysqld_safe || true; pkill -9 -x mariadbd || true
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld && rm -f /run/mysqld/mysqld.pid /run/mysqld/mysqld.sock
  setsid mysqld_safe --user=mysql --skip-syslog </dev/null >/dev/null 2>&1 &
  for i in $(seq 60); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
  mysqladmin ping --silent >/dev/null 2>&1 || tail -20 /var/lib/mysql/*.err
fi
mysql < "$(dirname "$0")/schema.sql"
