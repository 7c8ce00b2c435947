#!/usr/bin/python3
"""Replacement for an SMTP server, for the program's own SMTP client (Utility.EmailClass).

aiosmtpd does the work; this bends only what that client needs: a bare EHLO is accepted, AUTH
LOGIN in any letter case gets the challenges "Username:" and "Password:", AUTH is answered
"502 Command is locally disabled" when the server was started without a login. Each message is
delivered into FOLDER as a maildir (one file a message, under FOLDER/new). It listens on 127.0.0.1
only.

Usage: /usr/bin/python3 smtpd.py PORT FOLDER [LOGIN PASSWORD]
"""
import asyncio
import sys

from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import SMTP, AuthResult


class ClientSMTP(SMTP):
	AuthLoginUsernameChallenge = "Username:"
	AuthLoginPasswordChallenge = "Password:"

	async def smtp_EHLO(self, hostname):
		await super().smtp_EHLO(hostname or "client")

	async def smtp_AUTH(self, arg):
		if self._authenticator is None:
			return await self.push("502 Command is locally disabled")
		mechanism, space, rest = (arg or "").partition(" ")
		await super().smtp_AUTH(mechanism.upper() + space + rest)


def main(port, folder, login=None, password=None):
	def authenticator(server, session, envelope, mechanism, auth_data):
		ok = auth_data.login == login.encode() and auth_data.password == password.encode()
		return AuthResult(success=ok, handled=False)

	handler = Mailbox(folder)
	options = {"auth_require_tls": False}
	if login is not None:
		options["authenticator"] = authenticator
	loop = asyncio.new_event_loop()
	asyncio.set_event_loop(loop)
	loop.run_until_complete(loop.create_server(lambda: ClientSMTP(handler, **options), "127.0.0.1", int(port)))
	print("listening on 127.0.0.1:%s" % port, flush=True)
	loop.run_forever()


if __name__ == "__main__":
	main(*sys.argv[1:])
