#!/usr/bin/env python3
"""Stand-in for the vendor's web servers (firmware.example, updates.example), reached as an HTTP proxy
(http_proxy=http://127.0.0.1:PORT). Usage: server.py [PORT] (default 8089), serves from data/ beside this file:
  http://firmware.example/wono/<WO>/   data/wono/<WO>.html (the firmware list of a work order), else 404
  http://firmware.example/<path>       data/firmware/<path> (firmware files)
  http://updates.example/files/software/ini.xml   data/ini.xml (the newest program versions)"""
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

DATA = os.path.realpath(os.path.join(os.path.dirname(os.path.abspath(__file__)), "data"))
TYPES = {".html": "text/html", ".xml": "text/xml"}


def find(host, path):
    """The data file for a request, or None."""
    if host == "firmware.example":
        m = re.fullmatch(r"/wono/([^/]+)/?", path)
        name = os.path.join("wono", m.group(1) + ".html") if m else os.path.join("firmware", path.lstrip("/"))
    elif host == "updates.example" and path == "/files/software/ini.xml":
        name = "ini.xml"
    else:
        return None
    full = os.path.realpath(os.path.join(DATA, name))
    return full if full.startswith(DATA + os.sep) and os.path.isfile(full) else None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        host = (url.hostname or self.headers.get("Host", "").split(":")[0]).lower()
        file = find(host, unquote(url.path))
        if file is None:
            self.send_error(404)
            return
        with open(file, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Type", TYPES.get(os.path.splitext(file)[1], "application/octet-stream"))
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
