#!/usr/bin/env python3
"""Stand-in for the backup server of U2000on's Backup window and Quavivan's Check Backup and View Original.

HTTP on 127.0.0.1 (default port 80). Files are stored under a folder of its own (--root); the key is kept in
<root>/.key, first set by --key (default empty). A path is /<folder>/<name>: the folder relative, with "/" or
"\\", "*" for the root; no part may begin with ".". The key goes in the query as key=K.
  PUT    /folder/name?key=K   stores the body as that file, making the folders
  GET    /folder/name         sends the file back (no key: the exact path is known)
  DELETE /folder/name         deletes the file (no key: only the programs' developer mode offers it)
  GET    /folder/?key=K[&from=yyyy-MM-dd][&to=yyyy-MM-dd][&filter=*.NCH][&sub=1]
         lists the folder, one UTF-8 line an entry: "D<TAB>folder<TAB>name" for a sub-folder (not with sub=1),
         "F<TAB>folder<TAB>name" for a file stored on a day from..to that matches the filter (case blind),
         with sub=1 those of every sub-folder too; a folder not made yet is empty
  POST   /?key=K&newkey=N     changes the key to N
  HEAD   any path             an empty answer
A wrong key answers 403, a file that isn't there 404, a bad path 400. Every answer carries the Date header.
Prints "listening on 127.0.0.1:PORT" when ready (--port 0 takes a free port).
"""
import argparse
import datetime
import fnmatch
import os
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

ROOT = '.'


def key_file():
    return os.path.join(ROOT, '.key')


def read_key():
    with open(key_file(), encoding='utf-8') as f:
        return f.read()


def day(text, default):
    return datetime.datetime.strptime(text, '%Y-%m-%d').date() if text else default


class Handler(BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def answer(self, code, body=b''):
        if isinstance(body, str):
            body = body.encode('utf-8')
        self.send_response(code)
        self.send_header('Content-Type', 'application/octet-stream' if code == 200 else 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        if self.command != 'HEAD':
            self.wfile.write(body)

    def parse(self):
        """Splits the request into its path under ROOT, the relative parts and the query; None when invalid."""
        url = urlsplit(self.path)
        self.query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        self.listing = url.path.endswith('/')
        parts = [p for p in unquote(url.path).replace('\\', '/').split('/') if p not in ('', '*')]
        if any(p.startswith('.') for p in parts):
            self.answer(400, 'bad path')
            return None
        self.parts = parts
        return os.path.join(ROOT, *parts)

    def key_ok(self):
        if self.query.get('key', '') == read_key():
            return True
        self.answer(403, 'wrong key')
        return False

    def body(self):
        return self.rfile.read(int(self.headers.get('Content-Length') or 0))

    def do_HEAD(self):
        self.answer(200)

    def do_PUT(self):
        path = self.parse()
        data = self.body()
        if path is None or not self.key_ok():
            return
        if not self.parts or self.listing or os.path.isdir(path):
            return self.answer(400, 'not a file')
        os.makedirs(os.path.dirname(path), exist_ok=True)
        with open(path, 'wb') as f:
            f.write(data)
        self.answer(200)

    def do_GET(self):
        path = self.parse()
        if path is None:
            return
        if not self.listing:
            if not os.path.isfile(path):
                return self.answer(404, 'no such file')
            with open(path, 'rb') as f:
                return self.answer(200, f.read())
        if not self.key_ok():
            return
        q = self.query
        try:
            first, last = day(q.get('from'), datetime.date.min), day(q.get('to'), datetime.date.max)
        except ValueError:
            return self.answer(400, 'bad date')
        pattern, sub = q.get('filter', '').lower() or '*', q.get('sub') == '1'
        lines = []
        for folder, dirs, files in os.walk(path) if os.path.isdir(path) else ():
            dirs[:] = sorted(d for d in dirs if not d.startswith('.'))
            rel = os.path.relpath(folder, ROOT).replace(os.sep, '/')
            rel = '*' if rel == '.' else rel
            if not sub:
                lines += ['D\t%s\t%s' % (rel, d) for d in dirs]
            for name in sorted(files):
                stored = datetime.date.fromtimestamp(os.path.getmtime(os.path.join(folder, name)))
                if not name.startswith('.') and fnmatch.fnmatchcase(name.lower(), pattern) and first <= stored <= last:
                    lines.append('F\t%s\t%s' % (rel, name))
            if not sub:
                break
        self.answer(200, ''.join(line + '\n' for line in lines))

    def do_DELETE(self):
        path = self.parse()
        self.body()
        if path is None:
            return
        if not self.parts or not os.path.isfile(path):
            return self.answer(404, 'no such file')
        os.remove(path)
        self.answer(200)

    def do_POST(self):
        path = self.parse()
        self.body()
        if path is None or not self.key_ok():
            return
        if 'newkey' not in self.query:
            return self.answer(400, 'no new key')
        with open(key_file(), 'w', encoding='utf-8') as f:
            f.write(self.query['newkey'])
        self.answer(200)


def main():
    global ROOT
    ap = argparse.ArgumentParser(description=__doc__.split('\n')[0])
    ap.add_argument('--root', default=os.path.expanduser('~/backupserver'), help='folder the files are stored in')
    ap.add_argument('--port', type=int, default=80)
    ap.add_argument('--key', default='', help='the key, when the folder has none yet')
    args = ap.parse_args()
    ROOT = os.path.abspath(args.root)
    os.makedirs(ROOT, exist_ok=True)
    if not os.path.exists(key_file()):
        with open(key_file(), 'w', encoding='utf-8') as f:
            f.write(args.key)
    server = ThreadingHTTPServer(('127.0.0.1', args.port), Handler)
    print('listening on 127.0.0.1:%d' % server.server_address[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
