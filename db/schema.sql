-- The station database that script_expe and script_watchdog name in their connection strings.
CREATE DATABASE IF NOT EXISTS renvevik;
CREATE USER IF NOT EXISTS 'streamuser'@'%' IDENTIFIED BY '<password>';
GRANT ALL ON renvevik.* TO 'streamuser'@'%';
USE renvevik;
CREATE TABLE IF NOT EXISTS studio (cbid INT PRIMARY KEY, lastuptime DATETIME, live INT NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS streaming (cbid INT PRIMARY KEY, live INT NOT NULL DEFAULT 0, studioid INT NOT NULL DEFAULT 0, link VARCHAR(255));
