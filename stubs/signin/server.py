#!/usr/bin/env python3
"""Stand-in for Microsoft's sign-in service, which is not rebuilt here: a small HTTPS server on localhost
that answers just what MSAL asks when OLMConverterWizard signs a user in with a name and password and
then refreshes the token. Every account is a managed one and any password but an empty one is taken.
Usage: server.py PORT CERT_FILE KEY_FILE"""
import base64, json, ssl, sys, time, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

refresh_tokens = {}  # refresh token -> user name


def b64(data):
    return base64.urlsafe_b64encode(json.dumps(data).encode()).rstrip(b"=").decode()


def jwt(claims):
    return b64({"alg": "none", "typ": "JWT"}) + "." + b64(claims) + "."


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):  # the user-realm query: /common/userrealm/USER?api-version=1.0
        if "/userrealm/" not in self.path:
            return self.reply(404, {"error": "not_found"})
        self.reply(200, {"ver": "1.0", "account_type": "Managed", "domain_name": self.path.split("@")[-1].split("?")[0],
                         "cloud_instance_name": "microsoftonline.com", "cloud_audience_urn": "urn:federation:MicrosoftOnline"})

    def do_POST(self):  # the token endpoint: /TENANT/oauth2/v2.0/token
        form = {k: v[0] for k, v in parse_qs(self.rfile.read(int(self.headers["Content-Length"])).decode()).items()}
        if form.get("grant_type") == "password" and form.get("password"):
            user = form["username"]
        elif form.get("grant_type") == "refresh_token" and form.get("refresh_token") in refresh_tokens:
            user = refresh_tokens[form["refresh_token"]]
        else:
            return self.reply(400, {"error": "invalid_grant", "error_codes": [50126],
                                    "error_description": "AADSTS50126: Error validating credentials due to invalid username or password."})
        now = int(time.time())
        oid = str(uuid.uuid5(uuid.NAMESPACE_DNS, user.lower()))
        tid = str(uuid.uuid5(uuid.NAMESPACE_DNS, user.split("@")[-1].lower()))
        claims = {"iss": "https://%s/%s/v2.0" % (self.headers["Host"], tid), "iat": now, "nbf": now, "exp": now + 3600,
                  "oid": oid, "sub": oid, "tid": tid, "name": user, "preferred_username": user, "ver": "2.0"}
        refresh_token = uuid.uuid4().hex
        refresh_tokens[refresh_token] = user
        self.reply(200, {"token_type": "Bearer", "scope": form.get("scope", ""), "expires_in": 3600, "ext_expires_in": 3600,
                         "access_token": jwt(dict(claims, aud="https://outlook.office365.com", upn=user, scp=form.get("scope", ""))),
                         "refresh_token": refresh_token, "id_token": jwt(dict(claims, aud=form.get("client_id"))),
                         "client_info": b64({"uid": oid, "utid": tid})})


server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(sys.argv[2], sys.argv[3])
server.socket = context.wrap_socket(server.socket, server_side=True)
server.serve_forever()
