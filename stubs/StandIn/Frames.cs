// Stand-in for the program's server (see README.md): the TCP frame protocol of elreTra's SerToken.
// Frame: int16 -Index (just 00 00 when Index is 0), byte header length, int32 -content length, byte state length,
// header, gzip(JSON) content, state. Replies have an empty header and echo the request's state.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StandIn
{
    public static partial class Server
    {
        /// <summary>
        /// Command numbers, as elreTra.ProtocolArgs.ECommandName
        /// </summary>
        enum Cmd : short { HeartConnect = 0, UserLoading = 1, ReportFileInfo = 2, ReportAppInfo = 3, GetLotteryCache = 4, GetLotteryNewest = 5,
            GetLotteryIndex = 6, GetAppEoticeTitle = 7, GetAppEoticeDetailed = 8, PutNewestLottery = 101 }

        class Conn
        {
            public NetworkStream Stream;
            public string Game = "", User;
            /// <summary>
            /// Newest draw this connection has been sent
            /// </summary>
            public long Last;
        }

        static readonly ConcurrentDictionary<Conn, bool> Conns = new ConcurrentDictionary<Conn, bool>();
        static Timer _pushTimer;

        static void Serve(TcpClient client)
        {
            var conn = new Conn { Stream = client.GetStream() };
            Conns[conn] = true;
            try
            {
                var buf = new byte[0];
                var chunk = new byte[65536];
                int n, used;
                while ((n = conn.Stream.Read(chunk)) > 0)
                {
                    buf = buf.Concat(chunk.Take(n)).ToArray();
                    while ((used = Frame(conn, buf)) > 0) buf = buf.Skip(used).ToArray();
                }
            }
            catch (Exception) { }
            Conns.TryRemove(conn, out _);
            client.Close();
        }

        /// <summary>
        /// Answers the first complete frame in buf and returns its length, or 0 while it is incomplete
        /// </summary>
        static int Frame(Conn conn, byte[] buf)
        {
            if (buf.Length < 2) return 0;
            var index = (short)-BitConverter.ToInt16(buf, 0);
            if (index == 0)
            {
                Send(conn, Cmd.HeartConnect, null, null);
                return 2;
            }
            if (buf.Length < 8) return 0;
            int headerLength = buf[2], contentLength = -BitConverter.ToInt32(buf, 3), stateLength = buf[7];
            if (index < 0 || contentLength < 0) throw new InvalidDataException();
            if (buf.Length < 8 + headerLength + contentLength + stateLength) return 0;
            var header = Encoding.UTF8.GetString(buf, 8, headerLength);
            var content = new MemoryStream();
            if (contentLength > 0) new GZipStream(new MemoryStream(buf, 8 + headerLength, contentLength), CompressionMode.Decompress).CopyTo(content);
            Send(conn, (Cmd)index, Command(conn, (Cmd)index, header, Args(content.ToArray())), Encoding.UTF8.GetString(buf, 8 + headerLength + contentLength, stateLength));
            return 8 + headerLength + contentLength + stateLength;
        }

        /// <summary>
        /// Command arguments: a JSON object or a Key/Value array (a serialised Dictionary), keys case-insensitive
        /// </summary>
        static Dictionary<string, string> Args(byte[] json)
        {
            var args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (json.Length == 0) return args;
            var root = JsonDocument.Parse(json).RootElement;
            if (root.ValueKind == JsonValueKind.Object)
                foreach (var p in root.EnumerateObject()) args[p.Name] = p.Value.ToString();
            if (root.ValueKind == JsonValueKind.Array)
                foreach (var e in root.EnumerateArray().Where(e => e.ValueKind == JsonValueKind.Object && e.TryGetProperty("Key", out _)))
                    args[e.GetProperty("Key").ToString()] = e.TryGetProperty("Value", out var v) ? v.ToString() : "";
            return args;
        }

        static object Command(Conn conn, Cmd cmd, string header, Dictionary<string, string> args)
        {
            string A(string key) => args.TryGetValue(key, out var v) ? v : "";
            // A frame whose header names a known user logs the connection in: it gets the pushes from then on.
            if (conn.User == null && header.Length > 0 && Users.ContainsKey(header))
            {
                conn.User = header;
                conn.Last = Current(conn.Game);
            }
            var game = args.ContainsKey("GameType") ? A("GameType") : args.ContainsKey("game") ? A("game") : conn.Game;
            switch (cmd)
            {
                case Cmd.UserLoading:
                    conn.Game = game;
                    return UserLoad(A("PCID"), game);
                case Cmd.ReportFileInfo:
                case Cmd.ReportAppInfo:
                    return conn.User != null;
                case Cmd.GetLotteryCache: return History(game);
                case Cmd.GetLotteryNewest: return Newest(game, A("datatag")).DataList;
                case Cmd.GetLotteryIndex: return History(game).Where(a => string.CompareOrdinal(a.Expect, A("expect")) >= 0).ToList();
                case Cmd.GetAppEoticeTitle: return Notices(-1);
                case Cmd.GetAppEoticeDetailed: return Notices(int.TryParse(A("type"), out int type) ? type : -1);
                default: return null;
            }
        }

        static void Send(Conn conn, Cmd cmd, object content, string state)
        {
            var frame = new MemoryStream();
            frame.Write(BitConverter.GetBytes((short)-(short)cmd));
            if (cmd != Cmd.HeartConnect)
            {
                var data = Gzip(JsonSerializer.SerializeToUtf8Bytes(content));
                var stateBytes = Encoding.UTF8.GetBytes(state ?? "");
                frame.WriteByte(0);
                frame.Write(BitConverter.GetBytes(-data.Length));
                frame.WriteByte((byte)stateBytes.Length);
                frame.Write(data);
                frame.Write(stateBytes);
            }
            lock (conn) conn.Stream.Write(frame.ToArray());
        }

        /// <summary>
        /// Each second: a logged-in connection whose game has a new draw gets PutNewestLottery with the draws it has not had
        /// </summary>
        static void Push(object state)
        {
            foreach (var conn in Conns.Keys.Where(a => a.User != null))
            {
                try
                {
                    long k = Current(conn.Game);
                    if (k <= conn.Last) continue;
                    var news = Newest(conn.Game, Draw(conn.Game, conn.Last).Expect);
                    conn.Last = k;
                    Send(conn, Cmd.PutNewestLottery, news, "");
                }
                catch (Exception) { }
            }
        }
    }
}
