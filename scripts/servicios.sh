#!/bin/bash
# Installs what is missing and starts what is not running, all on this machine:
# MariaDB with the portes database, sshd for SFTP on 127.0.0.1:2222 and aiosmtpd on 127.0.0.1:2525.
# The mail that arrives is left in /var/mail/windowsapp3/new.
set -e
cd "$(dirname "$0")/.."

paquetes="mono-complete xvfb xauth mariadb-server openssh-server python3-aiosmtpd"
if ! dpkg -s $paquetes >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $paquetes >/dev/null
fi

# MariaDB: the database and the program's user (App.config)
mysqladmin ping --silent 2>/dev/null || service mariadb start
mysql -e "CREATE DATABASE IF NOT EXISTS portes CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'windowsapp3'@'localhost' IDENTIFIED BY 'windowsapp3';
GRANT ALL ON portes.* TO 'windowsapp3'@'localhost';"
mysql portes < db/schema.sql

# SFTP: the web server's uploads, for the user of App.config
id portes >/dev/null 2>&1 || useradd -m portes
echo 'portes:portes' | chpasswd
mkdir -p /var/www/html/portalSolvirel/uploads/portes/ /run/sshd
ssh-keygen -A >/dev/null
cat > /etc/ssh/sshd_config_windowsapp3 <<FIN
ListenAddress 127.0.0.1
Port 2222
PasswordAuthentication yes
Subsystem sftp internal-sftp
PidFile /run/sshd_windowsapp3.pid
FIN
pgrep -f sshd_config_windowsapp3 >/dev/null || /usr/sbin/sshd -f /etc/ssh/sshd_config_windowsapp3

# SMTP: each mail as a file in the Maildir
mkdir -p /var/mail/windowsapp3/tmp /var/mail/windowsapp3/new /var/mail/windowsapp3/cur
if ! pgrep -f "aiosmtpd -n -l 127.0.0.1:2525" >/dev/null; then
    nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox /var/mail/windowsapp3 >/dev/null 2>&1 &
fi
for i in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/2222) 2>/dev/null && exit 0
    sleep 0.2
done
echo "SMTP or SFTP did not start" >&2
exit 1
