/*
 * Integration tests that run elreTra's client-side server jobs against StandIn.Server, which
 * StandInFixture starts once for the whole test class on three loopback ports for HTTP, TCP and
 * DNS. Most tests drive an event-based client through Await: it hands a TaskCompletionSource to a
 * lambda that subscribes to the client's completion event and starts the call, then blocks for the
 * result. The tests cover server selection over HTTP, the UserLoad form post and newest-draw
 * polling, advert pack files, the TCP SerToken with its downloaded address list, the FreeUserSer
 * service client, and DNS TXT lookups for the app tip. All tests share one fixture and so one
 * server instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using elreTra;
using elreTra.AppUserService;
using elreTra.Dnspack;
using elreTra.LotterySer;
using elreTra.ProtocolArgs;
using elreTra.UpApp;
using Xunit;

namespace ixdaDex.Tests
{
    /// <summary>
    /// Starts the stand-in server (stubs/StandIn) in this process on free loopback ports, with a draw every 2 s.
    /// </summary>
    public class StandInFixture
    {
        /// <summary>
        /// Http and Tcp get their ports from FreePort during field initialisation, before the
        /// constructor runs. Dns is a UDP port, so the constructor fills it in instead, because
        /// FreePort only probes TCP.
        /// </summary>
        public readonly int Http = FreePort(), Tcp = FreePort(), Dns;

        /// <summary>
        /// Base address with a trailing slash. Tests append paths to it and check server-returned
        /// URLs against it with StartsWith.
        /// </summary>
        public string Uri { get { return "http://127.0.0.1:" + Http + "/"; } }

        public StandInFixture()
        {
            // Binding a UDP socket to port 0 lets the OS pick a free port. The socket is disposed
            // at once so the server can bind that same port.
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) Dns = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            // All three ports must be set before this call, since Start receives them as argument
            // pairs.
            StandIn.Server.Start(new[] { "--http", Http.ToString(), "--tcp", Tcp.ToString(), "--dns", Dns.ToString(), "--interval", "2" });
        }

        /// <summary>
        /// A loopback port nobody listens on
        /// </summary>
        public static int FreePort()
        {
            // Port 0 asks the OS for any free loopback port. The listener is stopped after the
            // port is read, so the port is released for the caller.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// elreTra's own server jobs against the stand-in server.
    /// </summary>
    public class ServerTests : IClassFixture<StandInFixture>
    {
        /// <summary>
        /// Game type sent in every login form and query here. The GameType assertions expect it
        /// echoed back.
        /// </summary>
        private const string Game = "QQScj";
        private readonly StandInFixture f;

        public ServerTests(StandInFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Runs start with a fresh completion source and blocks the test thread until the source
        /// completes, failing the test after 30 s. RunContinuationsAsynchronously means that
        /// setting the result from a client's event thread does not run other continuations inline
        /// on that thread.
        /// </summary>
        private static T Await<T>(Action<TaskCompletionSource<T>> start)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            start(done);
            Assert.True(done.Task.Wait(30000), "no event within 30 s");
            // Reached only after the wait succeeded, so Result returns at once.
            return done.Task.Result;
        }

        /// <summary>
        /// Synchronous UserLoad post with the same fields as the login test. The pcid argument lets
        /// each test appear as a separate machine.
        /// </summary>
        private UserLoadResult Login(string pcid)
        {
            var form = new Dictionary<string, string> { { "PCID", pcid }, { "OS", Environment.OSVersion.VersionString }, { "VERSION", "1.0.0.0" }, { "GAMETYPE", Game } };
            return new WebSerApp().SerDown<UserLoadResult>(f.Uri + "/AppPub.asmx/UserLoad", form, 20000, 20000);
        }

        [Fact]
        public void SerUriPicksTheLiveServerAndReportsWhenNoneAnswers()
        {
            // A freshly probed free port, so nothing answers on this address.
            string dead = "http://127.0.0.1:" + StandInFixture.FreePort() + "/";

            // The dead address is listed first, yet the live fixture address is reported, so a
            // failing entry is passed over for the next one.
            Assert.Equal(f.Uri, Await<string>(t =>
            {
                var ser = new SerUri();
                ser.SerUriCompleted += t.SetResult;
                ser.GetSerUri(new List<string> { dead, f.Uri });
            }));
            // When every listed address is dead, the event carries a fixed error text instead of
            // an address.
            Assert.Equal("服务器连接异常,请稍后尝试", Await<string>(t =>
            {
                var ser = new SerUri();
                ser.SerUriCompleted += t.SetResult;
                ser.GetSerUri(new List<string> { dead });
            }));
        }

        [Fact]
        public void LoginPostGivesUserDrawsAndConfigAndNewestGivesOnlyNewerDraws()
        {
            // As DownData.StartLoading posts it.
            var form = new Dictionary<string, string> { { "PCID", "BFEBFBFF000306C3 WD-WX+1&2" }, { "OS", Environment.OSVersion.VersionString }, { "VERSION", "1.0.0.0" }, { "GAMETYPE", Game } };
            // SerDownAsyn reports through DownCompleted, with the parsed result as sender and the
            // error text in the args. TrySetResult ignores any later raise.
            var (sender, e) = Await<(object, ServerArgs)>(t =>
            {
                var web = new WebSerApp();
                web.DownCompleted += (s, a) => t.TrySetResult((s, a));
                web.SerDownAsyn<UserLoadResult>(f.Uri + "/AppPub.asmx/UserLoad", form, 20000, 20000);
            });

            Assert.True(string.IsNullOrEmpty(e.Error), e.Error);
            var result = (UserLoadResult)sender;
            // The PCID holds a space, a plus sign and an ampersand, so this equality shows that
            // the form value survives encoding intact.
            Assert.Equal(form["PCID"], result.UserInfo.PcID);
            Assert.Equal(Game, result.UserInfo.GameType);
            Assert.False(string.IsNullOrEmpty(result.UserInfo.UserID));
            // LoadTime goes through ToLocalTime before the comparison. Being within a minute of
            // now shows that it is the time of this login.
            Assert.True(DateTime.Now.Subtract(result.UserInfo.LoadTime.ToLocalTime()).TotalMinutes < 1);
            Assert.True(result.LotteryItems.Count > 500);
            Assert.Matches(@"^\d,\d,\d,\d,\d$", result.LotteryItems.Last().OpenCode);
            Assert.Contains(result.AppConfig, a => a.Tag == "EnablePlanview");
            Assert.StartsWith(f.Uri, result.AppUri.Single(a => a.UriName == "账户充值").Uri);
            // Adverts come back ordered by AdvType 0 to 5. The advert test relies on index 0 being
            // the image pack and index 2 the tip pack.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, result.AppAdver.Select(a => a.AdvType));
            Assert.NotNull(result.AppEject);
            Assert.NotNull(result.HotGame);
            Assert.NotEmpty(result.AppEoticeTitle);

            // As UpNewset polls: the DataTag of one answer asks the next for newer draws only.
            var web2 = new WebSerApp();
            string url = f.Uri + "ser/vic/lottery/get/newest.ashx";
            // An empty datatag asks for the latest draws with no lower bound.
            var first = web2.SerDown<LotteryItems>(url, new Dictionary<string, string> { { "game", Game }, { "datatag", "" } }, 5000, 5000);
            // DataTag equals the Expect of the last draw returned, and the next poll sends it back
            // as its marker.
            Assert.Equal(first.DataTag, first.DataList.Last().Expect);
            // Waiting NextDelay lets a new draw appear before the next poll, which must return a
            // non-empty list.
            Thread.Sleep(first.NextDelay);
            var next = web2.SerDown<LotteryItems>(url, new Dictionary<string, string> { { "game", Game }, { "datatag", first.DataTag } }, 5000, 5000);
            Assert.NotEmpty(next.DataList);
            // Every returned draw has an Expect ordinally greater than the tag sent, so nothing
            // already seen comes back.
            Assert.All(next.DataList, a => Assert.True(string.CompareOrdinal(a.Expect, first.DataTag) > 0));
        }

        [Fact]
        public void AdvertPacksDownloadAndReadBackAsImagesAndTexts()
        {
            var adver = Login("PC-ADV").AppAdver;
            // A unique temp directory per run keeps repeated runs from sharing files.
            var dir = Path.Combine(Path.GetTempPath(), "ServerTests-" + Guid.NewGuid().ToString("N"));
            string main = Path.Combine(dir, "main.dat"), tip = Path.Combine(dir, "tip.dat");
            var b = new Base();

            // The download URL for the image pack comes from the login answer.
            Assert.True(b.HttpDownFile(adver[0].DownUri, main));
            // The named image's first four bytes are checked against a fixed header.
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, b.GetAdverImgList(main).Get("PlanTestAdv").ImgSource.Take(4));
            // GetImgByte returns a pair whose Key is non-empty and whose Value is a link under the
            // fixture address.
            var img = b.GetImgByte(main, "人工推算公式");
            Assert.NotEmpty(img.Key);
            Assert.StartsWith(f.Uri, img.Value);
            Assert.True(b.HttpDownFile(adver[2].DownUri, tip));
            // GetNext(null) gives the first text entry of the tip pack.
            var text = b.GetAdverTextList(tip).GetNext(null);
            Assert.False(string.IsNullOrEmpty(text.TipText));
            Assert.Equal("http://www.adver.example", text.FileUri);

            // A failed download leaves an empty file, which reads as no advert.
            Assert.False(b.HttpDownFile(f.Uri + "files/adv/9.dat", main));
            Assert.Equal(0, new FileInfo(main).Length);
            Assert.Null(b.GetImgByte(main, "PlanTestAdv").Key);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SerTokenGetsRepliesAndPushesStaysOpenOnHeartbeatsAndReportsADeadAddress()
        {
            // Port with no listener. SetClientSers gets it as the fallback address.
            int dead = StandInFixture.FreePort();
            // The address list downloaded from the server comes before the given (dead) address.
            var token = new Base().SetClientSers(new KeyValuePair<string, int>("127.0.0.1", dead), f.Uri + "files/iplist.dat");
            int connects = 0;
            // Counts socket connects, so the test can show that the silent spell below did not
            // force a reconnect.
            token.EventArgs.NewSocketConnectCompleted += (r, e) => Interlocked.Increment(ref connects);

            var (user, login) = Await<(UserLoadResult, ServerArgs)>(t =>
            {
                token.EventArgs.UserLoadingCompleted += (r, e) => t.TrySetResult((r, e));
                token.SendCommandAsync(ECommandName.UserLoading, new Dictionary<string, string> { { "PcID", "PC-TCP" }, { "GameType", Game } }, "s1");
            });
            Assert.True(string.IsNullOrEmpty(login.Error), login.Error);
            Assert.Equal("s1", login.State);
            Assert.True(user.LotteryItems.Count > 500);
            // Hands the logged-in user's id to the token. This must come before ReportAppInfo,
            // whose message carries that id.
            token.UserLoadingCompleted(user.UserInfo.UserID);

            // Nothing but heartbeats for 13 s: the client drops a connection silent for 10 s.
            Thread.Sleep(13000);
            // Subscribing before sending ensures the first pushed draw is not missed.
            var pushed = Await<LotteryDataInfo>(t =>
            {
                token.EventArgs.PutNewestLotteryCompleted += (r, e) => t.TrySetResult(r);
                // This command carries the user id, after which the server pushes each new draw.
                token.SendCommandAsync(ECommandName.ReportAppInfo, "ok", "s2");
            });
            Assert.NotEmpty(pushed.DataList);
            Assert.Equal(pushed.DataTag, pushed.DataList.Last().Expect);
            // One connect in total: the login and the push after 13 s of heartbeats shared a
            // single connection.
            Assert.Equal(1, connects);

            // Both the given address and the address-list URL point at the dead port, so no
            // connection can be made.
            var deadToken = new SerToken(new KeyValuePair<string, int>("127.0.0.1", dead), "http://127.0.0.1:" + dead + "/files/iplist.dat");
            var failed = Await<ServerArgs>(t =>
            {
                deadToken.EventArgs.GetLotteryCacheCompleted += (r, e) => t.TrySetResult(e);
                deadToken.SendCommandAsync(ECommandName.GetLotteryCache, null, "d1");
            });
            // The error is a fixed text, and State echoes the user state passed with the command.
            Assert.Equal("连接服务器失败!", failed.Error);
            Assert.Equal("d1", failed.State);

            // A listed address that refuses is passed over for the next one in the list.
            var list = new HttpListener();
            int listPort = StandInFixture.FreePort();
            list.Prefixes.Add("http://127.0.0.1:" + listPort + "/");
            list.Start();
            // An ArrayList of ZipIpInfo objects, serialised with BinaryFormatter inside gzip, is
            // the list format the token downloads.
            var ips = new ArrayList();
            foreach (int port in new[] { dead, f.Tcp })
            {
                // elreTra's ZipIpInfo; the stand-in holds a type of the same name.
                dynamic ip = Activator.CreateInstance(typeof(SerToken).Assembly.GetType("ZipIpInfo"));
                // IDs follow list order, so the dead port gets ID 1 and the fixture TCP port gets
                // ID 2.
                ip.ID = ips.Count + 1; ip.IP = "127.0.0.1"; ip.Port = port; ip.IsUse = true;
                ips.Add(ip);
            }
            // Answers exactly one request, sending the gzip-compressed serialised list as the
            // response body.
            Task.Run(() =>
            {
                var ctx = list.GetContext();
                using (var gz = new GZipStream(ctx.Response.OutputStream, CompressionLevel.Optimal))
                    new BinaryFormatter().Serialize(gz, ips);
            });
            // The given address is dead, so the cache request can only succeed through the fixture
            // TCP port from the served list.
            var listedToken = new SerToken(new KeyValuePair<string, int>("127.0.0.1", dead), "http://127.0.0.1:" + listPort + "/iplist.dat");
            var cache = Await<ServerArgs>(t =>
            {
                listedToken.EventArgs.GetLotteryCacheCompleted += (r, e) => t.TrySetResult(e);
                listedToken.SendCommandAsync(ECommandName.GetLotteryCache, null, "l1");
            });
            list.Stop();
            Assert.True(string.IsNullOrEmpty(cache.Error), cache.Error);
        }

        [Fact]
        public void FreeUserSerClientLoadsTheUserAndGetsNewestDrawsSyncAndAsync()
        {
            // GetClientSers builds a service client for the FreeUserSer endpoint under the fixture
            // address.
            var client = new Base().GetClientSers(f.Uri + "FreeUserSer.svc");

            var pack = client.UserLoadingPack(new SLoadInfo { AppType = Game, ExAttribute = "PC-WCF" });
            Assert.True(pack.UserLoadState.LoadState);
            Assert.False(string.IsNullOrEmpty(pack.UserInfo.UserID));
            Assert.True(pack.LotteryDatas.Count > 500);
            // The tag is the third-last draw, so at least two draws are newer than it.
            string tag = pack.LotteryDatas[pack.LotteryDatas.Count - 3].Expect;
            var cache = client.GetLotteryNewest(pack.UserInfo, tag);
            Assert.True(cache.DataList.Count >= 2);
            Assert.All(cache.DataList, a => Assert.True(string.CompareOrdinal(a.Expect, tag) > 0));

            // The async call reports through GetLotteryNewestCompleted, passing back the user
            // state given as its third argument.
            var e = Await<GetLotteryNewestCompletedEventArgs>(t =>
            {
                client.GetLotteryNewestCompleted += (s, a) => t.TrySetResult(a);
                client.GetLotteryNewestAsync(pack.UserInfo, tag, "u1");
            });
            Assert.Null(e.Error);
            Assert.Equal("u1", e.UserState);
            // At least as many as the synchronous answer, since new draws may arrive between the
            // two calls.
            Assert.True(e.Result.DataList.Count >= cache.DataList.Count);
        }

        [Fact]
        public void AppTipReadsTheTipRecordAndAnUnknownNameOrSilentServerGivesNothing()
        {
            // The server argument is host:port, here the fixture's DNS port. Results come back
            // through the out parameters.
            new AppTip().GetAppTip("127.0.0.1:" + f.Dns, out string tip, out string tipUri);
            Assert.False(string.IsNullOrEmpty(tip));
            Assert.StartsWith(f.Uri, tipUri);

            var dns = new DnsHelper();
            // A name with no TXT record gives an empty result rather than an exception.
            Assert.Empty(dns.Search("unknown.example", QueryType.TXT, "127.0.0.1:" + f.Dns, null));
            // A bound UDP socket that never replies leaves the query unanswered. Search then
            // returns an empty result instead of blocking past the test's limit.
            using (var silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                Assert.Empty(dns.Search("tip", QueryType.TXT, "127.0.0.1:" + ((IPEndPoint)silent.Client.LocalEndPoint).Port, null));
            }
        }
    }
}
