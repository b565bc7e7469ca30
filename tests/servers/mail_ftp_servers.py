#!/usr/bin/python3
"""Loopback test servers for tests/Mail: `smtp STATE PORT` (aiosmtpd, delivers into the dovecot Maildirs of STATE/mail/<user>)
and `ftp STATE PORT` (pyftpdlib, home STATE/ftp). Users come from STATE/users (user:{PLAIN}password)."""
import mailbox
import os
import sys
import time


def users(state):
    result = {}
    with open(os.path.join(state, "users")) as f:
        for line in f:
            name, _, pw = line.strip().partition(":")
            if name:
                result[name] = pw.replace("{PLAIN}", "", 1)
    return result


def smtp(state, port):
    from aiosmtpd.controller import Controller
    from aiosmtpd.smtp import AuthResult

    known = users(state)
    if os.getuid() == 0:
        # deliver as the mail owner of the dovecot userdb (nobody), so dovecot can read and move the files
        import pwd
        os.setgid(pwd.getpwnam("nobody").pw_gid)
        os.setuid(pwd.getpwnam("nobody").pw_uid)

    def authenticator(server, session, envelope, mechanism, auth_data):
        login = auth_data.login.decode() if isinstance(auth_data.login, bytes) else auth_data.login
        password = auth_data.password.decode() if isinstance(auth_data.password, bytes) else auth_data.password
        user = login.split("@")[0]
        return AuthResult(success=user in known and known[user] == password, handled=False)

    class Deliver:
        async def handle_RCPT(self, server, session, envelope, address, rcpt_options):
            if address.split("@")[0] not in known:
                return "550 no such user"
            envelope.rcpt_tos.append(address)
            return "250 OK"

        async def handle_DATA(self, server, session, envelope):
            os.umask(0)
            for rcpt in envelope.rcpt_tos:
                box = mailbox.Maildir(os.path.join(state, "mail", rcpt.split("@")[0]), create=True)
                box.add(envelope.original_content)
            return "250 Message accepted"

    controller = Controller(Deliver(), hostname="127.0.0.1", port=port, authenticator=authenticator,
                            auth_require_tls=False, auth_required=False)
    controller.start()
    while True:
        time.sleep(3600)


def ftp(state, port):
    from pyftpdlib.authorizers import DummyAuthorizer
    from pyftpdlib.handlers import FTPHandler
    from pyftpdlib.servers import FTPServer

    authorizer = DummyAuthorizer()
    for name, pw in users(state).items():
        home = os.path.join(state, "ftp", name)
        os.makedirs(home, exist_ok=True)
        authorizer.add_user(name, pw, home, perm="elradfmwMT")
    handler = FTPHandler
    handler.authorizer = authorizer
    handler.passive_ports = range(port + 10, port + 30)
    handler.auth_failed_timeout = 0
    FTPServer(("127.0.0.1", port), handler).serve_forever()


if __name__ == "__main__":
    {"smtp": smtp, "ftp": ftp}[sys.argv[1]](sys.argv[2], int(sys.argv[3]))
