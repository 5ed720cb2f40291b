#!/usr/bin/env python3
"""Stand-in for the Multichannel ECG Test Unit, the USB serial device that MainECGForm drives.

It opens a pseudo-terminal, writes its path into c:\\DORVORIX\\MECG_COMPORT.txt of the given
folder (where the program starts) and answers the program's commands:
  0xAA identification, 0x06 serial number, 0x00 start (timer value, range), 0x53 stop,
  0x43 close, 0x01 sample packets (3200 bytes), 0x09 static DAC value, 0x05 read DACs back.
The DAC values of each sample that reaches it are appended to a CSV file; the packets are
paced by the sample rate of the start command. Events are printed, one a line, to stdout.
Mono needs ptyioctl.so (beside this file) in LD_PRELOAD to open the pseudo-terminal.
"""
import argparse, os, pty, select, sys, time, tty

PACKET, BLOCK, SAMPLES = 3200, 64, 250

parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
parser.add_argument('--dir', default='.', help='folder in which the program starts')
parser.add_argument('--id', default='MEG5', help='identification: "ME", terminals, range (e.g. MEG5, MER7, MES5, ME20)')
parser.add_argument('--serial', default='2013001', help='7-digit serial number, sent for terminals S and 20')
parser.add_argument('--csv', default='unit.csv', help='file to which the DAC values are appended')
parser.add_argument('--buffer', type=int, default=2, help='packets that the unit can hold')
args = parser.parse_args()

master, slave = pty.openpty()
tty.setraw(slave)
with open(os.path.join(args.dir, 'c:\\DORVORIX\\MECG_COMPORT.txt'), 'w') as f:
    f.write(os.ttyname(slave))


def say(*words):
    print(*words, flush=True)


def dac_values(data):
    """Eight 12-bit values spread over 12 bytes: bit Q of byte Z is bit 11-Z of value Q."""
    return [sum(((data[z] >> q) & 1) << (11 - z) for z in range(12)) for q in range(8)]


rate, playing, level, requested, dry_since, had_data = 1000.0, False, 0.0, False, None, False
expected, static, last = None, [0] * 8, time.monotonic()
buf = bytearray()
csv = open(args.csv, 'a')
say('ready', os.ttyname(slave))

while True:
    if select.select([master], [], [], 0.005)[0]:
        buf += os.read(master, 65536)
    now = time.monotonic()
    if playing:
        level -= (now - last) * rate
        if level <= 0:
            level = 0
            if had_data and dry_since is None:
                dry_since = now
        if not requested and level <= (args.buffer - 1) * SAMPLES:
            os.write(master, b'N0')
            requested = True
    last = now

    while buf:
        cmd, need = buf[0], {0x00: 4, 0x01: PACKET, 0x09: 64}.get(buf[0], 1)
        if len(buf) < need:
            break
        data, buf = bytes(buf[:need]), buf[need:]
        if cmd == 0xAA:
            os.write(master, (args.id + '\r\n').encode())
        elif cmd == 0x06:
            os.write(master, (args.serial + '\r\n').encode())
        elif cmd == 0x00:
            rate = 6000000.0 / (65548 - (data[1] * 256 + data[2]))
            say('start', round(rate), data[3])
            expected = None
            if not playing:
                playing, level, requested, dry_since, had_data = True, 0.0, False, None, False
        elif cmd in (0x53, 0x43):
            say('stop' if cmd == 0x53 else 'close')
            playing, level, requested, dry_since = False, 0.0, False, None
        elif cmd == 0x01:
            rows, gap = [], None
            for b in range(0, PACKET, BLOCK):
                if expected is not None and data[b + 1] != expected and gap is None:
                    gap = (expected, data[b + 1])
                expected = (data[b + 1] + 1) & 255
                rows += [dac_values(data[b + 4 + s * 12:b + 16 + s * 12]) for s in range(5)]
            csv.write(''.join(','.join(map(str, r)) + '\n' for r in rows))
            csv.flush()
            if gap:
                say('gap', *gap)
                os.write(master, b'S' + ('%03d %03d' % gap).ljust(14).encode())
            if dry_since is not None:
                n = min(12799, round((now - dry_since) * 1000 / 5))
                say('late', n * 5)
                os.write(master, bytes([ord('X'), n // 100, n % 100]))
                dry_since = None
            level += SAMPLES
            had_data, requested = True, False
        elif cmd == 0x09:
            static = dac_values(data[4:16])
            say('static', *static)
        elif cmd == 0x05:
            os.write(master, bytes(v for d in static for v in (d >> 8, d & 255)))
        else:
            say('unknown', cmd)
