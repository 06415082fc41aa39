#!/usr/bin/env python3
# Stand-in for ZenvaTia's update server (the one globals.InitInfo asks), which can't be had here.
# The program reaches it through the http_proxy variable, so every request arrives as a proxy
# request for the real URL; it is answered by the file name at the end of the URL:
#   Request.xml      -> package/Request.xml: the update list (same columns as src/Request.xml;
#                       its first row is the newest version and names its package)
#   <package>.zip    -> the files of package/ zipped, the name taken from that first row's Package.
# Anything else gets 404. Usage: server.py [port] (default 8631), listens on 127.0.0.1.
import io, os, sys, zipfile, posixpath
import xml.etree.ElementTree as ET
from http.server import HTTPServer, BaseHTTPRequestHandler
from urllib.parse import urlparse

HERE = os.path.dirname(os.path.abspath(__file__))
PACKAGE_DIR = os.path.join(HERE, "package")
LIST = os.path.join(PACKAGE_DIR, "Request.xml")


def package_name():
    first = ET.parse(LIST).getroot()[0]
    return posixpath.basename(first.findtext("Package"))


def package_zip():
    buf = io.BytesIO()
    with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
        for root, _, files in os.walk(PACKAGE_DIR):
            for f in files:
                full = os.path.join(root, f)
                z.write(full, os.path.relpath(full, PACKAGE_DIR).replace(os.sep, "/"))
    return buf.getvalue()


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        name = posixpath.basename(urlparse(self.path).path)
        if name == "Request.xml":
            body, ctype = open(LIST, "rb").read(), "text/xml"
        elif name == package_name():
            body, ctype = package_zip(), "application/zip"
        else:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8631
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
