// Stand-in for the program's server, which cannot be had (see README.md). It listens on 127.0.0.1 only
// and computes every answer from the request and its own small data (data.json): a deterministic draw
// generator per game family, users keyed by their PCID, notices and advert packs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StandIn
{
    public static partial class Server
    {
        static Data D;
        static int _interval, _tcpPort;
        static string Base;
        static readonly DateTime Epoch = new DateTime(2000, 1, 1);
        /// <summary>
        /// Known users: UserID → PCID
        /// </summary>
        static readonly ConcurrentDictionary<string, string> Users = new ConcurrentDictionary<string, string>();

        public static void Main(string[] args)
        {
            Start(args);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts the listeners: --http PORT --tcp PORT --dns PORT [--interval SECONDS] [--data FILE]
        /// (--interval replaces every family's draw interval; it must divide 86400)
        /// </summary>
        public static void Start(string[] args)
        {
            var options = new Dictionary<string, string> { { "http", "8080" }, { "tcp", "9500" }, { "dns", "5353" }, { "interval", "0" },
                { "data", Path.Combine(AppContext.BaseDirectory, "data.json") } };
            for (int i = 0; i + 1 < args.Length; i += 2) options[args[i].TrimStart('-')] = args[i + 1];
            D = JsonSerializer.Deserialize<Data>(File.ReadAllText(options["data"]), new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true });
            _interval = int.Parse(options["interval"]);
            _tcpPort = int.Parse(options["tcp"]);
            Base = "http://127.0.0.1:" + options["http"] + "/";
            BuildPacks();

            var http = new HttpListener();
            http.Prefixes.Add(Base);
            http.Start();
            Run(() => { while (true) { var ctx = http.GetContext(); ThreadPool.QueueUserWorkItem(_ => Http(ctx)); } });
            var tcp = new TcpListener(IPAddress.Loopback, _tcpPort);
            tcp.Start();
            Run(() => { while (true) { var client = tcp.AcceptTcpClient(); Run(() => Serve(client)); } });
            var dns = new UdpClient(new IPEndPoint(IPAddress.Loopback, int.Parse(options["dns"])));
            Run(() => Dns(dns));
            _pushTimer = new Timer(Push, null, 1000, 1000);
            Console.WriteLine("StandIn on 127.0.0.1: http " + options["http"] + ", tcp " + options["tcp"] + ", dns (udp) " + options["dns"]);
        }

        static void Run(Action work) { new Thread(() => work()) { IsBackground = true }.Start(); }

        #region Draws

        static Family FamilyOf(string game) => D.Families.First(f => (game ?? "").IndexOf(f.Match, StringComparison.OrdinalIgnoreCase) >= 0);

        static int Interval(string game) => _interval > 0 ? _interval : FamilyOf(game).Interval;

        /// <summary>
        /// Number of the newest draw opened by now; draw k opens at Epoch + k * interval
        /// </summary>
        static long Current(string game) => (long)((DateTime.Now - Epoch).TotalSeconds / Interval(game));

        /// <summary>
        /// Draw k: issue yyyyMMdd + fixed-width number of the day, code from a PRNG seeded by game and issue
        /// </summary>
        static LotteryData Draw(string game, long k)
        {
            var f = FamilyOf(game);
            int interval = Interval(game), perDay = 86400 / interval;
            var expect = Epoch.AddDays((k - 1) / perDay).ToString("yyyyMMdd") + ((k - 1) % perDay + 1).ToString().PadLeft(Math.Max(3, perDay.ToString().Length), '0');
            var rnd = new Random(BitConverter.ToInt32(MD5.HashData(Encoding.UTF8.GetBytes(game + "|" + expect)), 0));
            var pool = Enumerable.Range(f.Min, f.Max - f.Min + 1).ToList();
            var code = new List<int>();
            for (int i = 0; i < f.Count; i++)
            {
                int n = rnd.Next(pool.Count);
                code.Add(pool[n]);
                if (f.Distinct) pool.RemoveAt(n);
            }
            return new LotteryData
            {
                Expect = expect,
                OpenCode = string.Join(",", code.Select(c => c.ToString(f.Max >= 10 ? "00" : "0"))),
                OpenTime = Epoch.AddSeconds(k * interval).ToString("yyyy-MM-dd HH:mm:ss")
            };
        }

        static List<LotteryData> History(string game, int count = 0)
        {
            long k = Current(game);
            count = count > 0 ? count : D.History;
            return Enumerable.Range(0, count).Select(i => Draw(game, k - count + 1 + i)).ToList();
        }

        /// <summary>
        /// Draws newer than tag (the last 5 when tag is empty), the newest issue and the ms until the next draw
        /// </summary>
        static LotteryDataCache Newest(string game, string tag)
        {
            var list = History(game);
            var next = Epoch.AddSeconds((Current(game) + 1) * Interval(game)) - DateTime.Now;
            return new LotteryDataCache
            {
                DataList = string.IsNullOrEmpty(tag) ? list.Skip(list.Count - 5).ToList() : list.Where(a => string.CompareOrdinal(a.Expect, tag) > 0).ToList(),
                DataTag = list.Last().Expect,
                NextDelay = Math.Max(1000, (int)next.TotalMilliseconds)
            };
        }

        #endregion

        #region Answers

        static string UserId(string pcid) => "U" + Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(pcid ?? ""))).Substring(0, 8);

        static object UserLoad(string pcid, string game)
        {
            var user = UserId(pcid);
            Users[user] = pcid;
            return new
            {
                UserInfo = new { PcID = pcid, UserID = user, GameType = game, LoadTime = "/Date(" + DateTimeOffset.Now.ToUnixTimeMilliseconds() + ")/" },
                AppUri = D.AppUri.Select(a => new { UriName = a.Key, Uri = Base + a.Value }),
                AppConfig = D.AppConfig.Select(a => new { Tag = a.Key, Value = a.Value }),
                AppEject = new object[0],
                AppAdver = Adverts(),
                HotGame = D.HotGame,
                AppEoticeTitle = Notices(-1),
                LotteryItems = History(game)
            };
        }

        static IEnumerable<object> Adverts() => _packs.Select((p, i) => new { AdvType = i, DownUri = Base + "files/adv/" + i + ".dat", FileMD5 = Convert.ToHexStringLower(MD5.HashData(p)), UseState = true });

        static IEnumerable<object> Notices(int type) => D.Notices.Where(n => type < 0 || n.Type == type)
            .Select(n => new { EoticeTitleStart = n.Start, EoticeTitle = n.Title, EoticeType = n.Type, EoticeUri = Base + n.Page });

        #endregion
    }
}
