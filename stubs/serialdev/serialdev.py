#!/usr/bin/env python3
"""Stand-in for the serial instruments of the Solvaro (004) and BranoLin (005) plug-ins.

It opens a pseudo-terminal, links it to a name that Mono's SerialPort.GetPortNames() lists
(default /dev/ttyS90, so it needs to be run as root) and writes the frames of a chromatogram it
computes: a drifting baseline, Gaussian peaks and noise, with a key press now and then.
  solvaro   4-byte frames  C0|E0 D1 D2 D3                 one channel
  branolin  8-byte frames  C0|E0 A1 A2 A3 C1|E1 B1 B2 B3  two channels
A value is a count of 0.00284 in 20 bits: the low 6 bits of D1 (bit 5 the sign), then D2 and D3
with 7 bits each. The E headers carry the key of their channel.
Commands on a piped stdin: "key" (channel 1) or "key 2" sends a key frame now; "quit" stops.
"""
import argparse
import fcntl
import math
import os
import random
import signal
import struct
import sys
import termios
import threading
import time
import tty

LSB = 0.00284
RUN = 120.0  # the chromatogram repeats every RUN seconds
PEAKS = ((20.0, 40.0, 1.5), (45.0, 85.0, 2.5), (80.0, 30.0, 3.0))  # retention s, height, sigma s


def value(t, ch):
    t %= RUN
    v = -0.5 + 0.02 * t + random.gauss(0, 0.01)
    for at, height, sigma in PEAKS:
        v += height * (1.0 - 0.4 * ch) * math.exp(-0.5 * ((t - at - 5 * ch) / sigma) ** 2)
    return v


def counts(v):
    raw = int(round(v / LSB)) & 0xFFFFF
    return bytes(((raw >> 14) & 0x3F, (raw >> 7) & 0x7F, raw & 0x7F))


def frame(kind, t, keys):
    out = bytes((0xE0 if 1 in keys else 0xC0,)) + counts(value(t, 0))
    if kind == 'branolin':
        out += bytes((0xE1 if 2 in keys else 0xC1,)) + counts(value(t, 1))
    return out


def waiting(fd):
    return struct.unpack('i', fcntl.ioctl(fd, termios.FIONREAD, b'\0\0\0\0'))[0]


def commands(pending, stop):
    for line in sys.stdin:
        words = line.split()
        if words[:1] == ['key']:
            pending.append(int(words[1]) if len(words) > 1 else 1)
        elif words[:1] == ['quit']:
            stop.set()


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument('kind', choices=('solvaro', 'branolin'))
    ap.add_argument('--link', default='/dev/ttyS90')
    ap.add_argument('--rate', type=float, default=40.0, help='frames per second')
    ap.add_argument('--key-every', type=float, default=60.0, help='seconds between key presses, 0 for none')
    args = ap.parse_args()

    master, slave = os.openpty()
    tty.setraw(slave)
    os.set_blocking(master, False)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    print('%s frames on %s (%s)' % (args.kind, args.link, os.ttyname(slave)), flush=True)

    pending, stop = [], threading.Event()
    if not sys.stdin.isatty():
        threading.Thread(target=commands, args=(pending, stop), daemon=True).start()
    start, n, next_key = time.monotonic(), 0, args.key_every
    try:
        while not stop.is_set():
            t = n / args.rate
            keys = set()
            while pending:
                keys.add(pending.pop())
            if args.key_every and t >= next_key:
                keys.add(1 + int(next_key / args.key_every) % (2 if args.kind == 'branolin' else 1))
                next_key += args.key_every
            # While no program reads the port, the old frames are dropped, so a program that opens
            # it gets the current signal.
            if waiting(slave) > 256:
                termios.tcflush(slave, termios.TCIFLUSH)
            try:
                os.write(master, frame(args.kind, t, keys))
            except BlockingIOError:
                pass
            n += 1
            time.sleep(max(0.0, start + n / args.rate - time.monotonic()))
    finally:
        if os.path.islink(args.link):
            os.remove(args.link)


if __name__ == '__main__':
    main()
