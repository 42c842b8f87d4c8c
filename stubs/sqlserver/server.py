#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, for running and testing this program here.

Speaks the part of TDS 7.4 that System.Data.SqlClient uses (pre-login without encryption, login,
SQL batches, RPC calls of stored procedures and sp_executesql, attention) on 127.0.0.1 and hands
every statement on to an in-memory SQLite database. At start it loads the program's schema
(src/MsfxPrpgram/sql/wms.sql) and then sample.sql beside this file. A CREATE PROCEDURE made of
`IF @param = N'...' BEGIN ... END` branches is kept as such: a call runs the branch whose
parameter matches, with the parameters bound by name. Translation is only what the given SQL
needs: `dbo.`, `(nolock)`, the N of N'...', IDENTITY and GO batches.

Usage: python3 server.py [port]   (default 14333)
"""
import os
import re
import socketserver
import sqlite3
import struct
import sys
import threading

HERE = os.path.dirname(os.path.abspath(__file__))
SCHEMA = os.path.join(HERE, '..', '..', 'src', 'MsfxPrpgram', 'sql', 'wms.sql')
SAMPLE = os.path.join(HERE, 'sample.sql')

DONE, DONEPROC, DONEINPROC = 0xFD, 0xFE, 0xFF
DONE_MORE, DONE_ERROR, DONE_COUNT, DONE_ATTN = 0x1, 0x2, 0x10, 0x20
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
CURCMD = {'SELECT': 0xC1, 'INSERT': 0xC3, 'DELETE': 0xC4, 'UPDATE': 0xC5}


def log(*a):
    print('sqlserver:', *a, file=sys.stderr, flush=True)


class SqlError(Exception):
    def __init__(self, msg, number=50000):
        Exception.__init__(self, msg)
        self.number = number


class Params(dict):
    """Parameters by lower-case name without @; SQLite asks for them by the name in the text."""
    def __getitem__(self, key):
        return dict.__getitem__(self, key.lower())


def translate(sql):
    sql = re.sub(r'(?i)\bdbo\.', '', sql)
    sql = re.sub(r'(?i)(\bwith\s*)?\(\s*nolock\s*\)', '', sql)
    sql = re.sub(r"(?<![\w'])N'", "'", sql)
    return re.sub(r'(?i)\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)', 'INTEGER', sql)


def split_statements(sql):
    out, cur = [], ''
    for part in sql.split(';'):
        cur += part + ';'
        if sqlite3.complete_statement(cur):
            out.append(cur)
            cur = ''
    out.append(cur)
    return [s for s in out if re.sub(r'--[^\n]*', '', s).strip(' \t\r\n;')]


def sql_value(text):
    text = text.strip()
    if text.upper() == 'NULL':
        return None
    if text.endswith("'"):
        return text[text.index("'") + 1:-1].replace("''", "'")
    return float(text) if '.' in text else int(text)


class Procedure:
    def __init__(self, name, header, body):
        self.name = name
        self.params = []  # (name, default, has default)
        for p, d in re.findall(r"@(\w+)\s+\w+(?:\s*\([^)]*\))?(?:\s*=\s*(NULL|N?'(?:[^']|'')*'|-?[\d.]+))?",
                               header, re.I):
            self.params.append((p.lower(), sql_value(d) if d else None, bool(d)))
        self.branches = [(m.group(1).lower(), m.group(2).replace("''", "'"), m.group(3)) for m in re.finditer(
            r"\bIF\s+@(\w+)\s*=\s*N?'((?:[^']|'')*)'\s*BEGIN\b(.*?)\bEND\b", body, re.I | re.S)]


class Database:
    def __init__(self):
        self.conn = sqlite3.connect(':memory:', check_same_thread=False, isolation_level=None)
        self.lock = threading.Lock()
        self.procs = {}

    def load(self, path):
        with open(path, encoding='utf-8-sig') as f:
            text = f.read()
        for batch in re.split(r'(?im)^\s*GO\s*$', text):
            for r in self.run_text(batch, {}):
                if r[0] == 'error':
                    raise SystemExit('%s: %s' % (path, r[1]))

    def run_text(self, sql, bind):
        """Runs a batch; returns ('rows', names, rows) / ('count', n, curcmd) / ('error', msg, number)."""
        m = re.match(r'\s*(?:--[^\n]*\n\s*)*CREATE\s+PROC(?:EDURE)?\s+(?:dbo\.)?\[?(\w+)\]?(.*?)\bAS\b(.*)$',
                     sql, re.I | re.S)
        if m:
            self.procs[m.group(1).lower()] = Procedure(m.group(1), m.group(2), m.group(3))
            return []
        results = []
        for stmt in split_statements(sql):
            try:
                results.append(self.execute(stmt, bind))
            except SqlError as e:
                results.append(('error', str(e), e.number))
                break
            except sqlite3.Error as e:
                results.append(('error', str(e), 50000))
                break
        return [r for r in results if r]

    def execute(self, stmt, bind):
        word = (re.findall(r'[A-Za-z]+', re.sub(r'--[^\n]*', '', stmt)) or [''])[0].upper()
        if word == 'SET':  # session options (SET NO_BROWSETABLE ON ...) have nothing to do here
            return None
        cur = self.conn.execute(translate(stmt), Params(bind))
        if cur.description is not None:
            return ('rows', [d[0] for d in cur.description], cur.fetchall())
        if word in CURCMD:
            return ('count', cur.rowcount, CURCMD[word])
        return None

    def call(self, name, args):
        proc = self.procs.get(re.sub(r'(?i)^(\[?dbo\]?\.)?\[?|\]$', '', name).lower())
        if proc is None:
            raise SqlError("Could not find stored procedure '%s'." % name, 2812)
        bind = {p: d for p, d, _ in proc.params}
        given = set()
        for i, (pname, value) in enumerate(args):
            key = pname.lstrip('@').lower() if pname else (proc.params[i][0] if i < len(proc.params) else None)
            if key not in bind:
                raise SqlError('%s is not a parameter for procedure %s.' % (pname or '#%d' % (i + 1), proc.name), 8145)
            bind[key] = value
            given.add(key)
        for p, _, has_default in proc.params:
            if not has_default and p not in given:
                raise SqlError("Procedure or function '%s' expects parameter '@%s', which was not supplied."
                               % (proc.name, p), 201)
        results = []
        for p, value, body in proc.branches:
            if bind.get(p) == value:
                results += self.run_text(body, bind)
        return results


# ---------------------------------------------------------------- TDS encoding

def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def done(token, status, curcmd=0, count=0):
    return struct.pack('<BHHQ', token, status, curcmd, count)


def error_token(msg, number):
    body = struct.pack('<IBB', number, 1, 16) + us_varchar(msg) + b_varchar('standin') + b_varchar('') + \
        struct.pack('<I', 1)
    return struct.pack('<BH', 0xAA, len(body)) + body


def envchange(kind, new, old):
    body = bytes([kind]) + new + old
    return struct.pack('<BH', 0xE3, len(body)) + body


def result_set(names, rows):
    kinds = []
    for i in range(len(names)):
        types = {type(r[i]) for r in rows if r[i] is not None}
        if types and types <= {int}:
            kinds.append('int')
        elif types and types <= {int, float}:
            kinds.append('float')
        else:
            text = [str(r[i]).encode('utf-16-le') for r in rows if r[i] is not None]
            kinds.append('max' if any(len(t) > 8000 for t in text) else 'str')
    out = bytearray(struct.pack('<BH', 0x81, len(names)))
    for name, kind in zip(names, kinds):
        out += struct.pack('<IH', 0, 0x0001)
        if kind == 'int':
            out += bytes([0x26, 8])
        elif kind == 'float':
            out += bytes([0x6D, 8])
        else:
            out += struct.pack('<BH', 0xE7, 0xFFFF if kind == 'max' else 8000) + COLLATION
        out += b_varchar(name)
    for row in rows:
        out.append(0xD1)
        for v, kind in zip(row, kinds):
            if kind in ('int', 'float'):
                out += b'\x00' if v is None else b'\x08' + struct.pack('<q' if kind == 'int' else '<d', v)
            elif v is None:
                out += b'\xff' * (8 if kind == 'max' else 2)
            else:
                data = str(v).encode('utf-16-le')
                if kind == 'max':
                    out += struct.pack('<QI', len(data), len(data)) + data + b'\x00' * 4
                else:
                    out += struct.pack('<H', len(data)) + data
    return bytes(out)


def results_tokens(results, token):
    out, failed = b'', False
    for r in results:
        if r[0] == 'rows':
            out += result_set(r[1], r[2]) + done(token, DONE_MORE | DONE_COUNT, 0xC1, len(r[2]))
        elif r[0] == 'count':
            out += done(token, DONE_MORE | DONE_COUNT, r[2], max(r[1], 0))
        else:
            log('error:', r[1])
            out += error_token(r[1], r[2]) + done(token, DONE_MORE | DONE_ERROR)
            failed = True
    return out, failed


# ---------------------------------------------------------------- TDS decoding

class Reader:
    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, n):
        if self.pos + n > len(self.data):
            raise SqlError('Malformed TDS request.')
        b = self.data[self.pos:self.pos + n]
        self.pos += n
        return b

    def u(self, fmt):
        return struct.unpack('<' + fmt, self.take(struct.calcsize('<' + fmt)))[0]

    def plp(self):
        total = self.u('Q')
        if total == 0xFFFFFFFFFFFFFFFF:
            return None
        buf = b''
        while True:
            n = self.u('I')
            if n == 0:
                return buf
            buf += self.take(n)

    def value(self):
        """One TYPE_INFO followed by its value (RPC parameter)."""
        t = self.u('B')
        fixed = {0x30: 'B', 0x32: 'B', 0x34: 'h', 0x38: 'i', 0x7F: 'q', 0x3E: 'd', 0x3B: 'f'}
        if t in fixed:
            return self.u(fixed[t])
        if t == 0x1F:
            return None
        if t in (0x26, 0x68, 0x6D):  # INTN BITN FLTN
            self.u('B')
            n = self.u('B')
            if n == 0:
                return None
            raw = self.take(n)
            if t == 0x6D:
                return struct.unpack('<d' if n == 8 else '<f', raw)[0]
            return int.from_bytes(raw, 'little', signed=(t == 0x26 and n > 1))
        if t in (0x6A, 0x6C):  # DECIMALN NUMERICN
            self.u('B')
            self.u('B')
            scale = self.u('B')
            n = self.u('B')
            if n == 0:
                return None
            raw = self.take(n)
            v = int.from_bytes(raw[1:], 'little') * (1 if raw[0] else -1)
            return v if scale == 0 else v / 10 ** scale
        if t in (0xE7, 0xEF, 0xA7, 0xAF, 0xA5, 0xAD):  # (N)VARCHAR (N)CHAR VARBINARY BINARY
            maxlen = self.u('H')
            if t not in (0xA5, 0xAD):
                self.take(5)
            if maxlen == 0xFFFF:
                raw = self.plp()
            else:
                n = self.u('H')
                raw = None if n == 0xFFFF else self.take(n)
        elif t in (0x63, 0x23, 0x22):  # NTEXT TEXT IMAGE
            self.u('I')
            if t != 0x22:
                self.take(5)
            n = self.u('I')
            raw = None if n == 0xFFFFFFFF else self.take(n)
        else:
            raise SqlError('The SQL Server stand-in does not take parameters of TDS type 0x%02X.' % t)
        if raw is None or t in (0xA5, 0xAD, 0x22):
            return raw
        return raw.decode('utf-16-le' if t in (0xE7, 0xEF, 0x63) else 'cp1252')


def skip_all_headers(data):
    return struct.unpack_from('<I', data, 0)[0] if len(data) >= 4 else 0


class Handler(socketserver.BaseRequestHandler):
    db = None

    def setup(self):
        self.packet_size = 4096
        self.packet_id = 0

    def recv_exact(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                return None
            buf += chunk
        return buf

    def read_message(self):
        data, kind = b'', None
        while True:
            head = self.recv_exact(8)
            if head is None:
                return None, None
            kind, status, length = struct.unpack('>BBH', head[:4])
            body = self.recv_exact(length - 8) if length > 8 else b''
            if body is None:
                return None, None
            data += body
            if status & 0x01:
                return kind, data

    def send(self, payload, kind=0x04):
        size = self.packet_size - 8
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        for i, chunk in enumerate(chunks):
            self.packet_id = (self.packet_id + 1) % 256
            status = 0x01 if i == len(chunks) - 1 else 0x00
            self.request.sendall(struct.pack('>BBHHBB', kind, status, len(chunk) + 8, 0, self.packet_id, 0) + chunk)

    def handle(self):
        try:
            self.serve()
        except OSError as e:  # the client went away (e.g. after its own time-out)
            log('connection closed:', e)

    def serve(self):
        while True:
            kind, data = self.read_message()
            if kind is None:
                return
            if kind == 0x12:
                self.send(self.prelogin())
            elif kind == 0x10:
                self.send(self.login(data))
                self.packet_size = max(512, min(self.requested, 32767))
            elif kind in (0x01, 0x03):
                with self.db.lock:
                    self.send(self.batch(data) if kind == 0x01 else self.rpc(data))
            elif kind == 0x06:
                self.send(done(DONE, DONE_ATTN))
            else:
                msg = 'The SQL Server stand-in does not handle TDS packets of type 0x%02X.' % kind
                self.send(error_token(msg, 50000) + done(DONE, DONE_ERROR))

    def prelogin(self):
        opts = [(0x00, bytes([11, 0, 0x0C, 0x38, 0, 0])), (0x01, b'\x02'), (0x02, b'\x00'), (0x04, b'\x00')]
        head, body, offset = b'', b'', len(opts) * 5 + 1
        for token, value in opts:
            head += struct.pack('>BHH', token, offset + len(body), len(value))
            body += value
        return head + b'\xff' + body

    def login(self, data):
        self.requested = struct.unpack_from('<I', data, 8)[0] or 4096
        off, n = struct.unpack_from('<HH', data, 68)
        database = data[off:off + 2 * n].decode('utf-16-le') or 'master'
        log('login, database', database)
        ack = bytes([1, 0x74, 0, 0, 4]) + b_varchar('SQL Server stand-in') + bytes([11, 0, 0x0C, 0x38])
        out = envchange(1, b_varchar(database), b_varchar('master'))
        out += envchange(7, bytes([5]) + COLLATION, b'\x00')
        out += envchange(4, b_varchar(str(self.requested)), b_varchar('4096'))
        return out + struct.pack('<BH', 0xAD, len(ack)) + ack + done(DONE, 0)

    def batch(self, data):
        sql = data[skip_all_headers(data):].decode('utf-16-le')
        log('batch:', ' '.join(sql.split())[:120])
        out, failed = results_tokens(self.db.run_text(sql, {}), DONE)
        return out + done(DONE, DONE_ERROR if failed else 0)

    def rpc(self, data):
        r = Reader(data, skip_all_headers(data))
        try:
            n = r.u('H')
            name = {10: 'sp_executesql'}.get(r.u('H'), '') if n == 0xFFFF else r.take(2 * n).decode('utf-16-le')
            r.u('H')
            args = []
            while r.pos < len(r.data) and r.data[r.pos] not in (0x80, 0xFF):
                pname = r.take(2 * r.u('B')).decode('utf-16-le')
                r.u('B')
                args.append((pname, r.value()))
            log('rpc:', name, [(p, v if not isinstance(v, str) else ' '.join(v.split())[:80]) for p, v in args])
            if name.lower() == 'sp_executesql':
                if not args or not isinstance(args[0][1], str):
                    raise SqlError("Procedure or function 'sp_executesql' expects parameter '@stmt', which was not supplied.", 201)
                bind = {p.lstrip('@').lower(): v for p, v in args[2:]}
                results = self.db.run_text(args[0][1], bind)
            else:
                results = self.db.call(name, args)
        except SqlError as e:
            log('error:', e)
            return error_token(str(e), e.number) + done(DONEPROC, DONE_ERROR)
        out, failed = results_tokens(results, DONEINPROC)
        return out + struct.pack('<Bi', 0x79, -6 if failed else 0) + done(DONEPROC, DONE_ERROR if failed else 0)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 14333
    db = Database()
    db.load(SCHEMA)
    db.load(SAMPLE)
    Handler.db = db
    server = Server(('127.0.0.1', port), Handler)
    log('listening on 127.0.0.1:%d' % port)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
