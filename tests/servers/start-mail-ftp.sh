#!/usr/bin/env bash
# Starts the loopback mail and FTP servers the tests in tests/Mail use (idempotent; each stops by itself after
# DSS_TEST_SERVER_LIFETIME seconds, default 3600). Needs the Debian packages python3-aiosmtpd, python3-pyftpdlib,
# dovecot-imapd and dovecot-pop3d.
#   SMTP 127.0.0.1:10025 (aiosmtpd, AUTH PLAIN/LOGIN without TLS)   POP3 127.0.0.1:10110, IMAP 127.0.0.1:10143 (dovecot)
#   FTP  127.0.0.1:10021 (pyftpdlib, passive ports 10031-10050)
#   users (mail and FTP): tester / tester-pw, other / other-pw; mail address <user>@localhost
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
state=${DSS_TEST_SERVER_DIR:-/tmp/dss-mail-ftp}
life=${DSS_TEST_SERVER_LIFETIME:-3600}
mkdir -p "$state/mail" "$state/ftp" "$state/run" "$state/state"
chmod 777 "$state/mail"
[ "$(id -u)" = 0 ] && chown -R nobody:nogroup "$state/mail"
printf 'tester:{PLAIN}tester-pw\nother:{PLAIN}other-pw\n' > "$state/users"

listening() { python3 -c "import socket,sys; s=socket.socket(); s.settimeout(1); sys.exit(s.connect_ex(('127.0.0.1', $1)))"; }
wait_port() { for _ in $(seq 50); do listening "$1" && return 0; sleep 0.2; done; echo "server on port $1 did not start" >&2; return 1; }

if ! listening 10143 || ! listening 10110; then
	cat > "$state/dovecot.conf" <<CONF
protocols = imap pop3
listen = 127.0.0.1
base_dir = $state/run
state_dir = $state/state
log_path = $state/dovecot.log
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
auth_failure_delay = 0
mail_location = maildir:$state/mail/%n
pop3_uidl_format = %08Xu%08Xv
first_valid_uid = 1
passdb {
  driver = passwd-file
  args = scheme=PLAIN username_format=%n $state/users
}
userdb {
  driver = static
  args = uid=nobody gid=nogroup home=$state/mail/%n
}
service imap-login {
  inet_listener imap {
    port = 10143
  }
  inet_listener imaps {
    port = 0
  }
}
service pop3-login {
  inet_listener pop3 {
    port = 10110
  }
  inet_listener pop3s {
    port = 0
  }
}
CONF
	nohup timeout "$life" dovecot -F -c "$state/dovecot.conf" > "$state/dovecot.out" 2>&1 &
	wait_port 10143
	wait_port 10110
fi
if ! listening 10025; then
	nohup timeout "$life" /usr/bin/python3 "$here/mail_ftp_servers.py" smtp "$state" 10025 > "$state/smtp.log" 2>&1 &
	wait_port 10025
fi
if ! listening 10021; then
	nohup timeout "$life" /usr/bin/python3 "$here/mail_ftp_servers.py" ftp "$state" 10021 > "$state/ftp.log" 2>&1 &
	wait_port 10021
fi
echo "mail/FTP test servers up (state $state)"
