#!/bin/bash
# Starts MariaDB and PostgreSQL and creates the test database and user for the SQL destination tests
# (GALSAVO_TEST_MYSQL / GALSAVO_TEST_POSTGRES default to these). Safe to run again.
set -e
service mariadb start
service postgresql start
mysql -u root -e "CREATE DATABASE IF NOT EXISTS galsavo_test;
CREATE USER IF NOT EXISTS 'galsavo'@'127.0.0.1' IDENTIFIED BY 'galsavo';
CREATE USER IF NOT EXISTS 'galsavo'@'localhost' IDENTIFIED BY 'galsavo';
GRANT ALL ON galsavo_test.* TO 'galsavo'@'127.0.0.1';
GRANT ALL ON galsavo_test.* TO 'galsavo'@'localhost';"
cd /tmp
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='galsavo'\"" | grep -q 1 \
  || su postgres -c "psql -c \"CREATE ROLE galsavo LOGIN PASSWORD 'galsavo'\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='galsavo_test'\"" | grep -q 1 \
  || su postgres -c "createdb -O galsavo galsavo_test"
