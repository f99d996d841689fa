#!/usr/bin/env python3
"""STAND-IN for the iFP36 printer, a device that is not rebuilt here.

It does the printer's side of the toolbox's protocol for real, from a state that it keeps:
SNMP v1 GET on UDP 161 (device ID, and the printer MIB GET of a network scan, also by broadcast
and on the multicast group 224.0.1.60), the framed commands on TCP 9100, and the same commands on
a pty linked at a USB printer device file (/dev/usb/lp0). The command table is in README.md.
Each command received is printed.
"""
import argparse
import os
import signal
import socket
import socketserver
import struct
import subprocess
import sys
import threading
import tty

DEVID_OID = "1.3.6.1.4.1.11.2.3.9.1.1.7.0"
SCAN_OID = "1.3.6.1.2.1.43.5.1.1.1.1"
MULTICAST_GROUP = "224.0.1.60"
FRAME_START = b"\x1b%P"
FRAME_END = b"\x1b%-12345X"
QUIT = b"udw.quit;"

IDLE, PRINTING_REPORTS, PEN_CLEANING = 0, 4, 44
INKS = "KCMY"
ERROR_FLAGS = ["no-media", "skew"] + ["%s-ink-%s" % (kind, ink) for kind in ("refilled", "expired", "wrong") for ink in INKS]
STATUS_FLAGS = ["front-tray", "waiting-for-media", "no-grip", "preloaded", "waiting-for-removal", "rear-sheet-feeder"]


class Printer:
    """The printer's state, from which every answer is computed."""

    def __init__(self, opts):
        self.lock = threading.Lock()
        self.name = opts.address
        self.busy_seconds = opts.busy_seconds
        self.state = opts.state
        self.serial = opts.serial
        self.heads = {h: {"type": 0 if h in opts.missing_head else t, "health": opts.head_health}
                      for h, t in (("KY", 0x0A), ("MC", 0x0B))}
        self.inks = {i: {"type": 0 if i in opts.missing_ink else 0x10 + n, "health": opts.ink_health,
                         "level": opts.ink_level, "trigger": 0, "oem": 0} for n, i in enumerate(INKS)}
        self.errors = set(opts.error)
        self.status = set(opts.status)
        self.margins = [35, 42]                     # left, top in tenths
        self.settings = [2, 15, 0, 1]               # PPS level, skew tolerance, preload, slow edge
        self.ip, self.mask = opts.address, "255.255.255.0"
        self.firmware = "1.2"
        self.flow = "F2" if opts.old_flow else "F3"
        self.svn = None if opts.no_svn else 456
        self.mac = "00:1B:77:00:00:%02X" % (int(opts.address.split(".")[-1]) & 0xFF)
        self.page_count = 1234
        self.apa_result = 0

    def device_id(self):
        with self.lock:
            blocks = "".join("%02X00%X000" % (h["type"], h["health"] << 2) for h in self.heads.values())
            for ink in INKS:
                i = self.inks[ink]
                blocks += "%02X0%X%X%X%02X" % (i["type"], i["trigger"] & 7, i["health"] << 2, i["oem"] << 1, i["level"])
            # 16 header digits, the machine state at +17 after the colon, one filler, the six blocks at +20
            s = "0380800000000000" + "%02X" % self.state + "0" + blocks

            def bits(names):
                return sum(1 << n for n, name in enumerate(names) if name in self.errors | self.status)
            z = "00%X%X%X%X%X%X" % (bits(STATUS_FLAGS[4:6]), bits(STATUS_FLAGS[0:4]), bits(ERROR_FLAGS[2:6]),
                                    bits(ERROR_FLAGS[6:10]), bits(ERROR_FLAGS[10:14]), bits(ERROR_FLAGS[0:2]))
            return ("MFG:Printcom;MDL:iFP36;CMD:PCL3GUI;CLS:PRINTER;DES:iFP36 industrial inkjet;SN:%s;S:%s;Z:0102,17%s;"
                    % (self.serial, s, z))

    def run_busy(self, state, seconds=None):
        with self.lock:
            self.state = state
        threading.Timer(self.busy_seconds if seconds is None else seconds, self.set_idle).start()

    def set_idle(self):
        with self.lock:
            self.state = IDLE

    def command(self, text):
        """Carries out one command; returns the reply bytes, or None when it has none."""
        text = text.strip().rstrip(";")
        name, _, arg = text.partition(" ")
        reply = None
        with self.lock:
            if name == "udw.devid":
                pass
            elif name == "udw.fw.version":
                reply = self.firmware
            elif name == "udw.fw.flow":
                reply = self.flow
            elif name == "udw.fw.svn":
                reply = "none" if self.svn is None else str(self.svn)
            elif name == "udw.net.mac":
                reply = self.mac
            elif name == "udw.net.ip":
                reply = "%s %s" % (self.ip, self.mask)
            elif name == "udw.net.set_ip":
                self.ip, self.mask = arg.split()
            elif name == "udw.margin.get":
                reply = "%d,%d" % tuple(self.margins)
            elif name == "udw.margin.set_left":
                self.margins[0] = int(arg)
            elif name == "udw.margin.set_top":
                self.margins[1] = int(arg)
            elif name == "udw.settings.get":
                reply = ",".join(str(v) for v in self.settings)
            elif name == "udw.settings.set":
                self.settings = [int(v) for v in arg.split(",")]
            elif name == "udw.service.page_count":
                reply = str(self.page_count)
            elif name == "udw.service.apa_result":
                reply = str(self.apa_result)
            elif name.startswith("udw.motor."):
                pass
            elif name.startswith("udw.service."):
                pass
            else:
                print("[%s] unknown command: %s" % (self.name, text), flush=True)
                return None
        if name == "udw.devid":
            reply = self.device_id()
        elif name in ("udw.service.apa", "udw.service.nozzle_pattern", "udw.service.nw_config_page", "udw.service.spit_on_paper"):
            with self.lock:
                self.page_count += 1
            self.run_busy(PRINTING_REPORTS)
        elif name in ("udw.service.shelac", "udw.service.ph_service", "udw.service.strong_clean"):
            self.run_busy(PEN_CLEANING)
        return None if reply is None else reply.encode("ascii")


def split_frames(buf):
    """Takes the complete frames out of buf: returns (commands, rest)."""
    commands = []
    while FRAME_END in buf:
        frame, buf = buf.split(FRAME_END, 1)
        frame = frame[frame.find(FRAME_START) + len(FRAME_START):] if FRAME_START in frame else frame
        commands.append(frame.split(QUIT, 1)[0].decode("ascii", "replace"))
    return commands, buf.lstrip(b"\0")


# ---- SNMP v1 (BER) ----

def ber_len(n):
    if n < 0x80:
        return bytes([n])
    b = n.to_bytes((n.bit_length() + 7) // 8, "big")
    return bytes([0x80 | len(b)]) + b


def tlv(tag, value):
    return bytes([tag]) + ber_len(len(value)) + value


def ber_int(n):
    return tlv(0x02, n.to_bytes(max(1, (n.bit_length() + 8) // 8), "big", signed=True))


def read_tlv(data, i):
    tag, n = data[i], data[i + 1]
    i += 2
    if n & 0x80:
        k = n & 0x7F
        n = int.from_bytes(data[i:i + k], "big")
        i += k
    return tag, data[i:i + n], i + n


def oid_str(raw):
    parts = [raw[0] // 40, raw[0] % 40]
    v = 0
    for b in raw[1:]:
        v = (v << 7) | (b & 0x7F)
        if not b & 0x80:
            parts.append(v)
            v = 0
    return ".".join(map(str, parts))


def snmp_answer(printer, data):
    _, msg, _ = read_tlv(data, 0)
    _, version, i = read_tlv(msg, 0)
    _, community, i = read_tlv(msg, i)
    pdu_tag, pdu, _ = read_tlv(msg, i)
    if community != b"public" or pdu_tag != 0xA0:
        return None, None
    _, reqid, j = read_tlv(pdu, 0)
    _, _, j = read_tlv(pdu, j)
    _, _, j = read_tlv(pdu, j)
    _, varbinds, _ = read_tlv(pdu, j)
    _, varbind, _ = read_tlv(varbinds, 0)
    _, oid_raw, _ = read_tlv(varbind, 0)
    oid = oid_str(oid_raw)
    if oid == DEVID_OID:
        value, error = tlv(0x04, printer.device_id().encode("ascii")), 0
    elif oid == SCAN_OID:
        value, error = ber_int(0), 0
    else:
        value, error = b"\x05\x00", 2                # noSuchName
    vb = tlv(0x30, tlv(0x30, tlv(0x06, oid_raw) + value))
    pdu = tlv(0x02, reqid) + ber_int(error) + ber_int(1 if error else 0) + vb
    return oid, tlv(0x30, tlv(0x02, version) + tlv(0x04, community) + tlv(0xA2, pdu))


def serve_snmp(printer, opts):
    def bound(address):
        s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
        s.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
        s.bind((address, 161))
        return s

    # Answers always leave from the printer's own address, also those to a scan.
    own = bound(opts.address)
    if opts.scan:
        scan = bound("0.0.0.0")
        mreq = struct.pack("4s4s", socket.inet_aton(MULTICAST_GROUP), socket.inet_aton(opts.address))
        scan.setsockopt(socket.IPPROTO_IP, socket.IP_ADD_MEMBERSHIP, mreq)
        threading.Thread(target=answer_snmp, args=(printer, scan, own), daemon=True).start()
    answer_snmp(printer, own, own)


def answer_snmp(printer, listener, own):
    while True:
        data, peer = listener.recvfrom(8192)
        try:
            oid, answer = snmp_answer(printer, data)
        except (IndexError, ValueError):
            continue
        if answer:
            print("[%s] snmp %s: GET %s" % (printer.name, peer[0], oid), flush=True)
            own.sendto(answer, peer)


# ---- commands on TCP 9100 and USB ----

class TCPHandler(socketserver.BaseRequestHandler):
    def handle(self):
        printer = self.server.printer
        conn = self.request
        conn.settimeout(2)
        buf = b""
        try:
            while FRAME_END not in buf:
                chunk = conn.recv(4096)
                if not chunk:
                    break
                buf += chunk
            for cmd in split_frames(buf)[0]:
                print("[%s] tcp %s: %s" % (printer.name, self.client_address[0], cmd), flush=True)
                reply = printer.command(cmd)
                if reply is not None:
                    conn.sendall(reply)
            # The reply ends when the printer closes; read the rest of the sender's buffer first.
            conn.shutdown(socket.SHUT_WR)
            while conn.recv(4096):
                pass
        except OSError:
            pass


def serve_usb(printer, path):
    master, slave = os.openpty()
    tty.setraw(slave)                               # no echo, no line editing
    os.makedirs(os.path.dirname(path), exist_ok=True)
    if os.path.lexists(path):
        os.remove(path)
    os.symlink(os.ttyname(slave), path)
    print("[%s] usb: %s -> %s" % (printer.name, path, os.ttyname(slave)), flush=True)
    buf = b""
    while True:
        buf += os.read(master, 4096)
        commands, buf = split_frames(buf)
        for cmd in commands:
            print("[%s] usb: %s" % (printer.name, cmd), flush=True)
            reply = printer.command(cmd)
            if reply is not None:
                os.write(master, reply)


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument("--address", default="127.0.0.1", help="the printer's own IP address (TCP and SNMP bind to it)")
    p.add_argument("--interface", metavar="DEV", help="put the address on DEV while running: a stopped printer is off the network")
    p.add_argument("--scan", action="store_true", help="answer SNMP on all addresses: broadcast and multicast scans too")
    p.add_argument("--usb", metavar="PATH", help="offer a USB printer as a pty linked at PATH, e.g. /dev/usb/lp0")
    p.add_argument("--serial", default="CN7A000001")
    p.add_argument("--state", type=int, default=IDLE, help="machine state number (0 = idle)")
    p.add_argument("--missing-ink", default="", help="inks that are missing, e.g. K or CY")
    p.add_argument("--missing-head", default="", choices=["", "KY", "MC"])
    p.add_argument("--ink-health", type=int, default=0, choices=range(4))
    p.add_argument("--head-health", type=int, default=0, choices=range(4))
    p.add_argument("--ink-level", type=int, default=80)
    p.add_argument("--error", action="append", default=[], choices=ERROR_FLAGS, help="an error flag (repeatable)")
    p.add_argument("--status", action="append", default=[], choices=STATUS_FLAGS, help="a status flag (repeatable)")
    p.add_argument("--old-flow", action="store_true", help="old firmware flow F2 (margins of +-25)")
    p.add_argument("--no-svn", action="store_true", help="firmware without an svn revision")
    p.add_argument("--busy-seconds", type=float, default=3.0, help="how long a service command keeps the printer busy")
    opts = p.parse_args()

    signal.signal(signal.SIGTERM, lambda *args: sys.exit(0))
    printer = Printer(opts)
    if opts.interface:
        subprocess.run(["ip", "addr", "add", opts.address + "/24", "dev", opts.interface], check=True)
    # One connection at a time, so that commands are carried out in the order they come.
    socketserver.TCPServer.allow_reuse_address = True
    server = socketserver.TCPServer((opts.address, 9100), TCPHandler)
    server.printer = printer
    threading.Thread(target=serve_snmp, args=(printer, opts), daemon=True).start()
    if opts.usb:
        threading.Thread(target=serve_usb, args=(printer, opts.usb), daemon=True).start()
    print("[%s] printer stand-in ready: %s" % (printer.name, printer.device_id()), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        if opts.usb and os.path.islink(opts.usb):
            os.remove(opts.usb)
        if opts.interface:
            subprocess.run(["ip", "addr", "del", opts.address + "/24", "dev", opts.interface])


if __name__ == "__main__":
    sys.exit(main())
