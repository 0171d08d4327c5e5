# Stand-in for the radio program's update, flag, image, stream and now-playing servers
# (the *.example hosts). Run the program with http_proxy=http://127.0.0.1:PORT.
# Usage: python3 stubs/server.py PORT [CATALOGUE_XML]   (default: stubs/data/catalogue.xml)
import gzip
import re
import struct
import sys
import time
import xml.etree.ElementTree as ET
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from pathlib import Path
from urllib.parse import urlsplit

DATA = Path(__file__).resolve().parent / "data"
CATALOGUE = DATA / "catalogue.xml"

# One silent MPEG-1 Layer III frame (128 kbit/s, 44.1 kHz, 417 bytes); 10 frames every
# 0.26 s is about 16 KB/s, the pace of a 128 kbit/s stream.
SILENT_FRAME = b"\xff\xfb\x90\x64" + bytes(413)
CHUNK, CHUNK_INTERVAL = SILENT_FRAME * 10, 0.26

PAGES = {  # now-playing page for each NowPlayingInfo Type, as the parsers in NowPlayingInfo.cs read it
    "ShoutCastOrIceCast": ('<html><body><table><tr><td>Current Song:</td>'
                           '<td class="mdata">{artist} - {title}</td></tr></table></body></html>\n'),
    "StartAfterEndBefore": ('<html><body><div class="now"><span class="artist">{artist}</span> '
                            '<span class="title">{title}</span></div></body></html>\n'),
    "NowOnAirXML": ('<?xml version="1.0"?><NowOnAir><Current><Song title="{title}">'
                    '<Artist name="{artist}"/></Song></Current></NowOnAir>\n'),
}


def catalogue():
    """Read on every request, so a test may overwrite the file while the server runs."""
    data = CATALOGUE.read_bytes()
    return data, ET.fromstring(data)


def find_station(station_id):
    if not station_id.isdigit():
        return None
    return catalogue()[1].find(f"Stations/Station[Id='{int(station_id)}']")


def current_song(station_id):
    songs = [line.split("|")[1:3] for line in (DATA / "songs.txt").read_text(encoding="utf-8").splitlines()
             if line.split("|")[0].strip() == station_id and line.count("|") == 2]
    if not songs:
        return None
    now = datetime.now()
    return songs[(now.hour * 60 + now.minute) % len(songs)]


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.0"  # every response closes the connection

    def do_GET(self):
        url = urlsplit(self.path)
        host = url.hostname or (self.headers.get("Host") or "").split(":")[0]
        route = host.lower() + url.path
        try:
            if route == "radio-updates.example/update/upd.info":
                version = int(catalogue()[1].findtext("Version", "0"))
                self.reply(struct.pack("<I", version))
            elif route == "radio-updates.example/update/data.srg":
                self.reply(gzip.compress(catalogue()[0], mtime=0))
            elif route == "radio-updates.example/files/Popular2.txt":
                self.reply((DATA / "Popular2.txt").read_bytes(), "text/plain; charset=utf-8")
            elif re.fullmatch(r"radio-updates\.example/images/\d+\.png|www\.flags\.example/CFlag32/\d+\.png", route):
                self.reply((DATA / "blank.png").read_bytes(), "image/png")
            elif m := re.fullmatch(r"streams\.radio\.example/(\d+)/status", route):
                self.status_page(m.group(1))
            elif m := re.fullmatch(r"streams\.radio\.example/(\d+)/(\d+)", route):
                self.stream(m.group(1))
            else:
                self.reply(b"Not found\n", "text/plain", 404)
        except (BrokenPipeError, ConnectionResetError):
            pass  # the client left
        except Exception as error:  # e.g. a catalogue overwritten with broken XML
            self.log_error("%r", error)
            self.reply(f"{error!r}\n".encode(), "text/plain", 500)

    def reply(self, body, content_type="application/octet-stream", code=200):
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def status_page(self, station_id):
        station = find_station(station_id)
        np_type = station.findtext("NowPlayingInfo/Type", "").strip() if station is not None else ""
        song = current_song(station_id)
        if np_type not in PAGES or song is None:
            return self.reply(b"Not found\n", "text/plain", 404)
        artist, title = (s.strip() for s in song)
        content_type = "text/xml" if np_type == "NowOnAirXML" else "text/html"
        self.reply(PAGES[np_type].format(artist=artist, title=title).encode("utf-8"), content_type + "; charset=utf-8")

    def stream(self, station_id):
        if find_station(station_id) is None:
            return self.reply(b"Not found\n", "text/plain", 404)
        self.send_response(200)
        self.send_header("Content-Type", "audio/mpeg")
        self.send_header("Connection", "close")
        self.end_headers()
        while True:  # until the client disconnects (BrokenPipe/ConnectionReset end it)
            self.wfile.write(CHUNK)
            self.wfile.flush()
            time.sleep(CHUNK_INTERVAL)


def main():
    global CATALOGUE
    if len(sys.argv) not in (2, 3):
        sys.exit("usage: python3 stubs/server.py PORT [CATALOGUE_XML]")
    if len(sys.argv) == 3:
        CATALOGUE = Path(sys.argv[2]).resolve()
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.daemon_threads = True
    print(f"stand-in server on 127.0.0.1:{server.server_port}, catalogue {CATALOGUE}", file=sys.stderr)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
