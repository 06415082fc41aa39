#!/usr/bin/env python3
"""Board stand-in: the prop controller board (an Arduino on a serial port) as a responder.

It opens a pty pair and links the program's end as a serial port name that Mono's
SerialPort.GetPortNames() lists (default /dev/ttyUSB0); the program opens it with the ioctl shim
(ioctlshim.c) preloaded. It speaks the protocol as SerialCom and its callers use it:
  - on each open of the port it sends the greeting ZenvaTiaController.Extension() + ';' (".altd;");
  - commands are '@' + letter (SerialCom.GetPropCommandString's strings, sent as they are);
  - @o (version): replies the firmware version (default 8.2.0, which VersionMatch accepts);
  - @U / @S: a 2-byte little-endian length, then that many bytes: the controller properties /
    the sequence run-length data (first value, then count,value pairs ... last value, 0); kept;
  - @M + 1 state byte: sets the outputs at once (live output);
  - @t (trigger): plays the kept sequence (50 ms a frame) and sends "STOP" at its end.
Every open, close, command and byte block received is logged, one line each, to --log (or the
BOARD_LOG variable; default stderr). SIGUSR1 makes it send "STOP" now. SIGTERM/SIGINT end it and
remove the link.

  python3 board.py [--port /dev/ttyUSB0] [--log FILE] [--version 8.2.0]
"""
import argparse
import os
import select
import signal
import sys
import time
import tty

GREETING = b".altd;"
FRAME_S = 0.05


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--port", default="/dev/ttyUSB0")
    ap.add_argument("--log", default=os.environ.get("BOARD_LOG"))
    ap.add_argument("--version", default="8.2.0")
    args = ap.parse_args()
    logf = open(args.log, "a", buffering=1) if args.log else sys.stderr

    def log(text):
        logf.write("%s %s\n" % (time.strftime("%H:%M:%S"), text))

    master, slave = os.openpty()
    tty.setraw(slave)
    name = os.ttyname(slave)
    os.close(slave)
    if os.path.lexists(args.port):
        if not os.path.islink(args.port):
            sys.exit("%s exists and is not a link" % args.port)
        os.remove(args.port)
    os.symlink(name, args.port)
    log("board on %s (%s), version %s" % (args.port, name, args.version))

    stop_now = []
    signal.signal(signal.SIGUSR1, lambda s, f: stop_now.append(1))

    def quit_(s, f):
        raise SystemExit(0)
    signal.signal(signal.SIGTERM, quit_)
    signal.signal(signal.SIGINT, quit_)

    st = {"open": False, "props": b"", "seq": b"", "outputs": 0, "play_end": None}
    parser = Parser()

    def send(data):
        if st["open"]:
            os.write(master, data)
            log("sent %r" % data)

    def play():
        seq = st["seq"]
        if len(seq) < 3:
            send(b"No sequence")
            return
        frames = sum(seq[1:-2:2])  # counts sit at odd places up to the closing pair
        st["play_end"] = time.time() + frames * FRAME_S
        log("playing %d frames" % frames)
        send(b"PLAY")

    def command(c, data):
        if c == "U":
            st["props"] = data
            log("@U %d bytes: %s" % (len(data), data.hex(" ")))
            send(b"U %d bytes saved" % len(data))
        elif c == "S":
            st["seq"] = data
            log("@S %d bytes: %s" % (len(data), data.hex(" ")))
            send(b"S %d bytes saved" % len(data))
        elif c == "M":
            st["outputs"] = data[0]
            log("@M %02x" % data[0])
        else:
            log("@%s" % c)
            if c == "o":
                send(args.version.encode())
            elif c == "t":
                play()

    poller = select.poll()
    poller.register(master, select.POLLIN)
    try:
        while True:
            ev = poller.poll(50)
            hup = any(e & select.POLLHUP for _, e in ev)
            if hup and st["open"]:
                st["open"] = False
                st["play_end"] = None
                parser = Parser()
                log("port closed")
            elif not hup and not st["open"]:
                st["open"] = True
                log("port opened")
                time.sleep(0.3)  # let the program set the port up before the greeting
                send(GREETING)
            if hup:
                time.sleep(0.05)
            elif ev:
                for c, data in parser.feed(os.read(master, 4096), log):
                    command(c, data)
            if stop_now:
                stop_now.clear()
                log("STOP on request")
                send(b"STOP")
            if st["play_end"] and time.time() >= st["play_end"]:
                st["play_end"] = None
                send(b"STOP")
    except SystemExit:
        pass
    finally:
        if os.path.islink(args.port) and os.readlink(args.port) == name:
            os.remove(args.port)
        log("board ended")


class Parser:
    """Splits the byte stream into (letter, data) commands."""
    SIZED = "US"   # a 2-byte little-endian length, then the data
    ONE = "M"      # one data byte

    def __init__(self):
        self.buf = b""

    def feed(self, data, log):
        self.buf += data
        out = []
        while self.buf:
            b = self.buf
            if b[0] != 0x40:
                i = b.find(b"@")
                i = len(b) if i < 0 else i
                log("stray %s" % b[:i].hex(" "))
                self.buf = b[i:]
                continue
            j = 1
            if j == len(b):
                break
            c = chr(b[j])
            if c in self.SIZED:
                if len(b) < j + 3:
                    break
                n = int.from_bytes(b[j + 1:j + 3], "little", signed=True)
                if len(b) < j + 3 + n:
                    break
                out.append((c, b[j + 3:j + 3 + n]))
                self.buf = b[j + 3 + n:]
            elif c in self.ONE:
                if len(b) < j + 2:
                    break
                out.append((c, b[j + 1:j + 2]))
                self.buf = b[j + 2:]
            else:
                out.append((c, b""))
                self.buf = b[j + 1:]
        return out


if __name__ == "__main__":
    main()
