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

        static byte[] DnsAnswer(byte[] q)
        {
            int p = 12;
            var name = new StringBuilder();
            for (; q[p] != 0; p += q[p] + 1) name.Append(name.Length > 0 ? "." : "").Append(Encoding.ASCII.GetString(q, p + 1, q[p]));
            int type = q[p + 1] << 8 | q[p + 2];
            p += 5;
            var txt = type == 16 ? Txt(name.ToString().ToLowerInvariant()) : null;
            var r = new MemoryStream();
            // ID echoed; QR, opcode and RD of the query, AA; RA and RCODE 0 or 3 (NXDOMAIN); one question, one or no answer.
            r.Write(q, 0, 2);
            r.Write(new byte[] { (byte)(0x84 | q[2] & 0x79), (byte)(txt == null ? 0x83 : 0x80), 0, 1, 0, (byte)(txt == null ? 0 : 1), 0, 0, 0, 0 });
            r.Write(q, 12, p - 12);
            if (txt != null)
            {
                // TXT RDATA: character-strings of at most 255 bytes
                var data = Encoding.UTF8.GetBytes(txt);
                var rdata = data.Chunk(255).SelectMany(c => new[] { (byte)c.Length }.Concat(c)).ToArray();
                r.Write(new byte[] { 0xC0, 0x0C, 0, 16, 0, 1, 0, 0, 0, 0, (byte)(rdata.Length >> 8), (byte)rdata.Length });
                r.Write(rdata);
            }
            return r.ToArray();
        }
    }
}
