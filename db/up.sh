#!/bin/bash
# Starts MariaDB without systemd when it isn't running yet, then loads the schema.
set -e
if ! mysqladmin ping --silent 2>/dev/null; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  setsid mysqld_safe --user=mysql </dev/null >/dev/null 2>&1 &
  for i in $(seq 60); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < "$(dirname "$0")/schema.sql"
