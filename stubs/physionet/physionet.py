#!/usr/bin/env python3
"""Stand-in for the PhysioNet web server: an HTTP proxy on 127.0.0.1 for the program's downloads.

The program reaches it through the http_proxy setting. Each address asked for, such as
http://physionet.org/files/mitdb/1.0.0/100.hea, is answered with the file of the same path
under FOLDER (FOLDER/files/mitdb/1.0.0/100.hea), and with 404 where there is none.
"""
import argparse, functools, http.server, urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def do_GET(self):
        self.path = urllib.parse.urlsplit(self.path).path
        super().do_GET()


parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
parser.add_argument('folder')
parser.add_argument('--port', type=int, default=8765)
args = parser.parse_args()
http.server.ThreadingHTTPServer(('127.0.0.1', args.port), functools.partial(Handler, directory=args.folder)).serve_forever()
