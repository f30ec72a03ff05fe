#!/usr/bin/env python3
"""Stand-in for the network acquisition card of the SzNetCard plug-in (006).

A TCP server (default 127.0.0.1:2000) speaking the frame protocol of 006's Package.cs and
ComProtocol.cs, both ways:  68 MAC FuncID ParamID N Data[N+1] CSH CSL 16, where the checksum is
the 16-bit sum of the bytes from 68 to the last data byte, % 65535, high byte first.
Requests have FuncID bit 7 clear; every reply sets it:
  4 identify   Data R0 R1 R2 R3 S  ->  84 with 5A^R0^R1^R2^R3
  2 read       frequency           ->  82 with the frequency in Hz
  1 write      frequency F         ->  81 with F, and frames go at F (10, 20, 40, 50, 80 or 100)
  3 mode A                         ->  83 with one byte, then 83 data frames at the frequency:
               a flag byte (05 key 1, 50 key 2) and two signed 24-bit values in thousandths, of a
               chromatogram it computes (baseline, Gaussian peaks, noise, a key press now and then)
  an error     ->  8F with a code: 1 no such function, 2 no such parameter, 4 value out of range,
                   5 checksum error
Commands on a piped stdin: "key 1" / "key 2" sets a channel's key on the next data frame,
"badsum" / "badend" sends a data frame with a wrong checksum / terminator, "split" sends each
later data frame in two pieces 10 ms apart, "quit" stops.
"""
import argparse
import os
import socket
import sys
import threading
import time

sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'serialdev'))
from serialdev import value  # the same computed chromatogram as the serial instrument's

FREQS = (10, 20, 40, 50, 80, 100)


def checksum(head):
    return sum(head) % 65536 % 65535


def frame(mac, func, data, param=0):
    head = bytes((0x68, mac, func, param, len(data) - 1)) + bytes(data)
    cs = checksum(head)
    return head + bytes((cs >> 8, cs & 0xFF, 0x16))


class Card:
    def __init__(self, args):
        self.freq, self.key_every = 20, args.key_every
        self.lock = threading.Lock()
        self.conn, self.streaming, self.mac = None, False, 0x11
        self.keys, self.bad, self.split = set(), [], False

    def send(self, data):
        with self.lock:
            if self.conn:
                try:
                    self.conn.sendall(data)
                except OSError:
                    pass

    def request(self, buf):
        """Answers each whole request at the front of buf; returns what is left."""
        while True:
            start = buf.find(0x68)
            if start < 0:
                return b''
            buf = buf[start:]
            if len(buf) < 5 or len(buf) < buf[4] + 9:
                return buf
            n = buf[4] + 9
            req, buf = buf[:n], buf[n:]
            mac, func, param, data = req[1], req[2] & 0x0F, req[3], req[5:n - 3]
            self.mac = mac
            if req[-1] != 0x16 or checksum(req[:n - 3]) != req[n - 3] << 8 | req[n - 2]:
                self.send(frame(mac, 0x8F, [5]))
            elif func not in (1, 2, 3, 4):
                self.send(frame(mac, 0x8F, [1]))
            elif param != 0:
                self.send(frame(mac, 0x8F, [2]))
            elif func == 4:
                self.send(frame(mac, 0x84, [0x5A ^ data[0] ^ data[1] ^ data[2] ^ data[3]]))
            elif func == 2:
                self.send(frame(mac, 0x82, [self.freq]))
            elif func == 1:
                if data[0] not in FREQS:
                    self.send(frame(mac, 0x8F, [4]))
                else:
                    self.freq = data[0]
                    self.send(frame(mac, 0x81, [self.freq]))
            else:
                self.send(frame(mac, 0x83, [0]))
                self.streaming = True

    def serve(self, conn):
        with self.lock:
            self.conn, self.streaming = conn, False
        conn.setsockopt(socket.IPPROTO_TCP, socket.TCP_NODELAY, 1)
        buf = b''
        while True:
            try:
                data = conn.recv(4096)
            except OSError:
                data = b''
            if not data:
                break
            buf = self.request(buf + data)
        with self.lock:
            self.conn, self.streaming = None, False
        conn.close()

    def stream(self):
        t, next_key = 0.0, self.key_every
        while True:
            period = 1.0 / self.freq
            if self.streaming:
                if self.key_every and t >= next_key:
                    self.keys.add(1 + int(next_key / self.key_every) % 2)
                    next_key += self.key_every
                fl = (0x05 if 1 in self.keys else 0) | (0x50 if 2 in self.keys else 0)
                self.keys.clear()
                data = [fl]
                for ch in (0, 1):
                    v = int(round(value(t, ch) * 1000)) & 0xFFFFFF
                    data += [v >> 16, (v >> 8) & 0xFF, v & 0xFF]
                out = bytearray(frame(self.mac, 0x83, data))
                if self.bad:
                    kind = self.bad.pop(0)
                    out[-2 if kind == 'badsum' else -1] ^= 0xFF
                if self.split:
                    self.send(bytes(out[:6]))
                    time.sleep(0.01)
                    out = out[6:]
                self.send(bytes(out))
                t += period
            time.sleep(period)


def commands(card, stop):
    for line in sys.stdin:
        words = line.split()
        if words[:1] == ['key'] and len(words) > 1:
            card.keys.add(int(words[1]))
        elif words[:1] in (['badsum'], ['badend']):
            card.bad.append(words[0])
        elif words[:1] == ['split']:
            card.split = True
        elif words[:1] == ['quit']:
            stop.set()


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument('--host', default='127.0.0.1')
    ap.add_argument('--port', type=int, default=2000)
    ap.add_argument('--key-every', type=float, default=60.0, help='seconds between key presses, 0 for none')
    args = ap.parse_args()
    card, stop = Card(args), threading.Event()
    server = socket.socket()
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind((args.host, args.port))
    server.listen(1)
    print('network card on %s:%d' % (args.host, args.port), flush=True)
    threading.Thread(target=card.stream, daemon=True).start()
    if not sys.stdin.isatty():
        threading.Thread(target=commands, args=(card, stop), daemon=True).start()
    server.settimeout(0.2)
    while not stop.is_set():
        try:
            conn, _ = server.accept()
        except socket.timeout:
            continue
        threading.Thread(target=card.serve, args=(conn,), daemon=True).start()


if __name__ == '__main__':
    main()
