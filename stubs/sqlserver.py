#!/usr/bin/env python3
"""Stand-in for SQL Server, which can't be had here. It listens on 127.0.0.1:1433, speaks the part
of TDS 7.4 that Mono's SqlClient uses (PRELOGIN without encryption, LOGIN7 with any login, one RPC
request per stored procedure call) and hands the work on to an in-memory SQLite database loaded
from db/BUS_demo.sql: batches are split on GO lines, a CREATE PROCEDURE batch is kept by name with
its SELECT, and the others are executed. A procedure call runs that SELECT with the parameters
bound by name; a failing one answers an ERROR token."""
import os
import re
import socketserver
import sqlite3
import struct
import threading

SCRIPT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'db', 'BUS_demo.sql')
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
INTN, BITN, FLTN, NVARCHAR = 0x26, 0x68, 0x6D, 0xE7
TYPE_INFO = {int: bytes([INTN, 4]), float: bytes([FLTN, 8]),
             str: bytes([NVARCHAR]) + struct.pack('<H', 8000) + COLLATION}


def charindex(find, text):
    """SQL Server's CHARINDEX: 1-based, case-insensitive, 0 when not found or for an empty text."""
    if find is None or text is None:
        return None
    return text.lower().find(find.lower()) + 1 if find else 0


def load(path):
    db = sqlite3.connect(':memory:', check_same_thread=False)
    db.create_function('CHARINDEX', 2, charindex)
    procedures = {}
    with open(path, encoding='utf-8') as script:
        for batch in re.split(r'^\s*GO\s*$', script.read(), flags=re.M | re.I):
            proc = re.search(r'\bCREATE\s+PROC(?:EDURE)?\s+(\w+).*?\bAS\b(.*)', batch, re.I | re.S)
            if proc:
                procedures[proc.group(1).lower()] = proc.group(2)
            else:
                db.executescript(batch)
    return db, procedures


def b_varchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def token(kind, data):
    return bytes([kind]) + struct.pack('<H', len(data)) + data


def done(kind, status=0, count=0):
    return struct.pack('<BHHQ', kind, status, 0, count)


def prelogin_reply():
    options = [(0, bytes([16, 0, 0, 0, 0, 0])),  # VERSION
               (1, bytes([2])),                   # ENCRYPTION: not supported
               (2, bytes([0])),                   # INSTOPT: instance accepted
               (4, bytes([0]))]                   # MARS off
    head, body, start = b'', b'', 5 * len(options) + 1
    for option, value in options:
        head += struct.pack('>BHH', option, start + len(body), len(value))
        body += value
    return head + b'\xff' + body


def login_reply():
    return (token(0xE3, bytes([1]) + b_varchar('BUS_demo') + b_varchar('master'))
            + token(0xE3, bytes([7, len(COLLATION)]) + COLLATION + bytes([0]))
            + token(0xAD, bytes([1, 0x74, 0, 0, 4]) + b_varchar('sqlserver.py') + bytes([16, 0, 0, 0]))
            + done(0xFD))


def error_reply(message):
    message = message[:4000]
    data = (struct.pack('<iBBH', 50000, 1, 16, len(message)) + message.encode('utf-16-le')
            + b_varchar('sqlserver.py') + b_varchar('') + struct.pack('<i', 1))
    return token(0xAA, data) + done(0xFE, 0x02)


def parse_rpc(payload):
    """The procedure's name and its parameters by name (without '@'), after ALL_HEADERS."""
    pos = struct.unpack_from('<I', payload)[0]
    length = struct.unpack_from('<H', payload, pos)[0]
    name = payload[pos + 2:pos + 2 + 2 * length].decode('utf-16-le')
    pos += 2 + 2 * length + 2  # name, option flags
    params = {}
    while pos < len(payload):
        length = payload[pos]
        param = payload[pos + 1:pos + 1 + 2 * length].decode('utf-16-le').lstrip('@')
        kind = payload[pos + 2 + 2 * length]  # after the name and status flags
        pos += 3 + 2 * length
        if kind in (INTN, BITN):
            length = payload[pos + 1]  # after the maximum length
            raw = payload[pos + 2:pos + 2 + length]
            pos += 2 + length
            params[param] = int.from_bytes(raw, 'little', signed=True) if length else None
        elif kind == NVARCHAR:
            length = struct.unpack_from('<H', payload, pos + 7)[0]  # after maximum length and collation
            pos += 9
            params[param] = None if length == 0xFFFF else payload[pos:pos + length].decode('utf-16-le')
            pos += 0 if length == 0xFFFF else length
        else:
            raise ValueError('parameter type 0x%02X is not supported' % kind)
    return name.split('.')[-1].strip('[]').lower(), params


def encode_value(kind, value):
    if kind is str:
        if value is None:
            return b'\xff\xff'
        data = str(value).encode('utf-16-le')
        return struct.pack('<H', len(data)) + data
    if value is None:
        return b'\x00'
    return b'\x04' + struct.pack('<i', value) if kind is int else b'\x08' + struct.pack('<d', value)


def result_reply(columns, rows):
    kinds = []
    for i in range(len(columns)):
        value = next((row[i] for row in rows if row[i] is not None), '')
        kinds.append(type(value) if type(value) in TYPE_INFO else str)
    reply = struct.pack('<BH', 0x81, len(columns))
    for column, kind in zip(columns, kinds):
        reply += struct.pack('<IH', 0, 1) + TYPE_INFO[kind] + b_varchar(column)  # user type, nullable
    for row in rows:
        reply += b'\xd1' + b''.join(encode_value(kind, value) for kind, value in zip(kinds, row))
    return reply + done(0xFE, 0x10, len(rows))


class Handler(socketserver.StreamRequestHandler):
    def read_message(self):
        payload = b''
        while True:
            header = self.rfile.read(8)
            if len(header) < 8:
                return None, None
            kind, status, length = struct.unpack('>BBH', header[:4])
            payload += self.rfile.read(length - 8)
            if status & 1:
                return kind, payload

    def send(self, payload, size=4096):
        chunks = [payload[i:i + size - 8] for i in range(0, len(payload), size - 8)] or [b'']
        for number, chunk in enumerate(chunks):
            last = number == len(chunks) - 1
            self.wfile.write(struct.pack('>BBHHBB', 4, 1 if last else 0, len(chunk) + 8, 0, number + 1, 0) + chunk)

    def run_procedure(self, payload):
        try:
            name, params = parse_rpc(payload)
            if name not in self.server.procedures:
                raise ValueError("Could not find stored procedure '%s'." % name)
            with self.server.lock:
                cursor = self.server.db.execute(self.server.procedures[name], params)
                rows = cursor.fetchall()
            return result_reply([column[0] for column in cursor.description], rows)
        except Exception as err:
            return error_reply(str(err))

    def handle(self):
        while True:
            kind, payload = self.read_message()
            if kind is None:
                return
            if kind == 0x12:
                self.send(prelogin_reply())
            elif kind == 0x10:
                self.send(login_reply())
            elif kind == 0x03:
                self.send(self.run_procedure(payload))
            elif kind == 0x06:
                self.send(done(0xFD, 0x20))  # attention acknowledged
            else:
                self.send(error_reply('Only stored procedure calls are supported.'))


if __name__ == '__main__':
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    with socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Handler) as server:
        server.db, server.procedures = load(SCRIPT)
        server.lock = threading.Lock()
        print('SQL Server stand-in listening on 127.0.0.1:1433', flush=True)
        server.serve_forever()
