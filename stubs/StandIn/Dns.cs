// Stand-in for the program's server (see README.md): DNS TXT over UDP. "_update.appupdate.example" and
// "version" answer the version record, "tip" the tip record; any other name or type is NXDOMAIN.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace StandIn
{
    public static partial class Server
    {
        static void Dns(UdpClient udp)
        {
            while (true)
            {
                try
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var query = udp.Receive(ref from);
                    udp.Send(DnsAnswer(query), from);
                }
                catch (Exception) { }
            }
        }

        static string Txt(string name)
        {
            switch (name)
            {
                case "_update.appupdate.example":
                case "version": return JsonSerializer.Serialize(new { app = D.App, appuri = Base + "page/download", up = D.Up, upuri = Base + "files/up.dat" });
                case "tip": return JsonSerializer.Serialize(new { tip = D.Tip, tipuri = Base + "page/tip" });
                default: return null;
            }
        }

        static byte[] DnsAnswer(byte[] query)
        {
            int pos = 12;
            var name = new StringBuilder();
            for (; query[pos] != 0; pos += query[pos] + 1) name.Append(name.Length > 0 ? "." : "").Append(Encoding.ASCII.GetString(query, pos + 1, query[pos]));
            int type = query[pos + 1] << 8 | query[pos + 2];
            pos += 5;
            var txt = type == 16 ? Txt(name.ToString().ToLowerInvariant()) : null;
            var reply = new MemoryStream();
            // ID echoed; QR, opcode and RD of the query, AA; RA and RCODE 0 or 3 (NXDOMAIN); one question, one or no answer.
            reply.Write(query, 0, 2);
            reply.Write(new byte[] { (byte)(0x84 | query[2] & 0x79), (byte)(txt == null ? 0x83 : 0x80), 0, 1, 0, (byte)(txt == null ? 0 : 1), 0, 0, 0, 0 });
            reply.Write(query, 12, pos - 12);
            if (txt != null)
            {
                // TXT RDATA: character-strings of at most 255 bytes
                var data = Encoding.UTF8.GetBytes(txt);
                var rdata = data.Chunk(255).SelectMany(c => new[] { (byte)c.Length }.Concat(c)).ToArray();
                reply.Write(new byte[] { 0xC0, 0x0C, 0, 16, 0, 1, 0, 0, 0, 0, (byte)(rdata.Length >> 8), (byte)rdata.Length });
                reply.Write(rdata);
            }
            return reply.ToArray();
        }
    }
}
