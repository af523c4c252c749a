# Stands in for the mail servers: an SMTP server (aiosmtpd) and an Exchange Web Services endpoint that takes
# CreateItem requests. Every message either gets is written, decoded, to one log.
# usage: python3 mailsink.py <log> [smtp_port=2525] [ews_port=8025]   (EWS URL: http://127.0.0.1:<ews_port>/EWS/Exchange.asmx)
import sys, threading, time, email, email.policy
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from aiosmtpd.controller import Controller

LOG = sys.argv[1]
SMTP_PORT = int(sys.argv[2]) if len(sys.argv) > 2 else 2525
EWS_PORT = int(sys.argv[3]) if len(sys.argv) > 3 else 8025
T = '{http://schemas.microsoft.com/exchange/services/2006/types}'
lock = threading.Lock()


def write(kind, sender, to, subject, body):
    with lock, open(LOG, 'a', encoding='utf-8') as f:
        f.write(f'--- {kind} {time.strftime("%Y-%m-%d %H:%M:%S")}\nFrom: {sender}\nTo: {", ".join(to)}\n'
                f'Subject: {subject}\n\n{body}\n\n')


class Smtp:
    async def handle_DATA(self, server, session, envelope):
        msg = email.message_from_bytes(envelope.original_content, policy=email.policy.default)
        part = msg.get_body(('html', 'plain'))
        write('SMTP', msg['from'] or envelope.mail_from, envelope.rcpt_tos, msg['subject'], part.get_content() if part else '')
        return '250 OK'


class Ews(BaseHTTPRequestHandler):
    def do_POST(self):
        doc = ET.fromstring(self.rfile.read(int(self.headers['Content-Length'])))
        for m in doc.iter(T + 'Message'):
            to = [a.text for a in m.iterfind(f'{T}ToRecipients/{T}Mailbox/{T}EmailAddress')]
            sender = m.findtext(f'{T}From/{T}Mailbox/{T}EmailAddress', '')
            write('EWS', sender, to, m.findtext(T + 'Subject', ''), m.findtext(T + 'Body', ''))
        answer = ('<?xml version="1.0" encoding="utf-8"?><s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/">'
                  '<s:Body><m:CreateItemResponse xmlns:m="http://schemas.microsoft.com/exchange/services/2006/messages">'
                  '<m:ResponseMessages><m:CreateItemResponseMessage ResponseClass="Success"><m:ResponseCode>NoError'
                  '</m:ResponseCode><m:Items /></m:CreateItemResponseMessage></m:ResponseMessages></m:CreateItemResponse>'
                  '</s:Body></s:Envelope>').encode()
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)

    def log_message(self, *args):
        pass


controller = Controller(Smtp(), hostname='127.0.0.1', port=SMTP_PORT)
controller.start()
ThreadingHTTPServer(('127.0.0.1', EWS_PORT), Ews).serve_forever()
