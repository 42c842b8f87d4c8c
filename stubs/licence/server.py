# Stand-in for the registration (licence) server, for running and testing this program here.
# It always refuses: every request is answered "not registered". Python 3 standard library only.
# Usage: python3 stubs/licence/server.py [port]   (default 18703, listens on 127.0.0.1)
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        machine = parse_qs(urlparse(self.path).query).get("machine", [""])[0]
        sys.stderr.write("licence: %s asks, refused\n" % machine)
        body = b"not registered"
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    do_POST = do_GET

    def log_message(self, fmt, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18703
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
