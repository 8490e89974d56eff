// Stand-in for the program's server (see README.md): the HTTP side. Form posts answer
// "0" + base64(gzip(json)); GETs serve the packs and pages; *.svc is the FreeUserSer SOAP endpoint.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace StandIn
{
    public static partial class Server
    {
        /// <summary>
        /// Path of the advert-state post (kwBasety GlobalMemory._WebAppUri_AppAdverState); its keys are PCID, GAMETYPE, VERSION
        /// </summary>
        const string AdverStatePath = "/apppub.asmx/adverstate";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        const string Tempuri = "http://tempuri.org/";

        static void Http(HttpListenerContext ctx)
        {
            var res = ctx.Response;
            try
            {
                // Repeated slashes folded, matched case-insensitively by suffix; the query (?time=) is ignored.
                var path = Regex.Replace(ctx.Request.RawUrl.Split('?')[0], "/+", "/").ToLowerInvariant();
                var body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                byte[] bytes;
                if (path.EndsWith(".svc"))
                {
                    res.ContentType = "text/xml; charset=utf-8";
                    bytes = SoapCall(ctx.Request.Headers["SOAPAction"], body, out int status);
                    res.StatusCode = status;
                }
                else if (ctx.Request.HttpMethod == "GET")
                {
                    var name = path.Substring(path.LastIndexOf('/') + 1);
                    bytes = path == "/files/iplist.dat" ? _ipPack
                        : path == "/files/up.dat" ? _upPack
                        : path.StartsWith("/files/adv/") && int.TryParse(Path.GetFileNameWithoutExtension(name), out int slot) && slot < _packs.Count ? _packs[slot]
                        : path.StartsWith("/page/") ? Encoding.UTF8.GetBytes("<html><head><meta charset=\"utf-8\"><title>" + name + "</title></head><body><h1>" + name + "</h1></body></html>")
                        : null;
                }
                else
                {
                    var form = Form(body);
                    string F(string key) => form.TryGetValue(key, out var v) ? v : "";
                    object answer = path.EndsWith("/common/testcon") ? "ok"
                        : path.EndsWith("/apppub.asmx/userload") ? UserLoad(F("PCID"), F("GAMETYPE"))
                        : path.EndsWith(AdverStatePath) ? Adverts()
                        : path.EndsWith("/ser/vic/lottery/get/newest.ashx") ? Newest(F("game"), F("datatag"))
                        : path.EndsWith("/ser/vic/lottery/get/indextest.ashx") ? History(F("game"), D.IndexTest)
                        : path.EndsWith("/cl_updateopenlottery") ? History(F("gameType"))
                        : path.EndsWith("/getappeotice.ashx") && int.TryParse(F("type"), out int type) ? Notices(type)
                        : null;
                    bytes = answer == null ? null : Encoding.UTF8.GetBytes("0" + Convert.ToBase64String(Gzip(JsonSerializer.SerializeToUtf8Bytes(answer))));
                }
                if (bytes == null) res.StatusCode = 404;
                else res.OutputStream.Write(bytes);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("StandIn http: " + ex.Message);
                res.StatusCode = 500;
            }
            res.Close();
        }

        /// <summary>
        /// The raw (not URL-encoded) form body: keys case-insensitive, a piece without '=' belongs to the value before it
        /// </summary>
        static Dictionary<string, string> Form(string body)
        {
            var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string last = null;
            foreach (var piece in body.Split('&'))
            {
                int eq = piece.IndexOf('=');
                if (eq > 0) form[last = piece.Substring(0, eq)] = piece.Substring(eq + 1);
                else if (last != null) form[last] += "&" + piece;
            }
            return form;
        }

        static byte[] Gzip(byte[] data)
        {
            var ms = new MemoryStream();
            using (var gz = new GZipStream(ms, CompressionLevel.Optimal, true)) gz.Write(data);
            return ms.ToArray();
        }

        /// <summary>
        /// One FreeUserSer operation (SOAP 1.1, document/literal wrapped, tempuri actions); errors become a s:Fault with status 500
        /// </summary>
        static byte[] SoapCall(string action, string body, out int status)
        {
            status = 200;
            string op = (action ?? "").Trim('"');
            try
            {
                var call = XDocument.Parse(body).Descendants(Soap + "Body").Elements().First();
                op = op.Length > 0 ? op.Substring(op.LastIndexOf('/') + 1) : call.Name.LocalName;
                string P(string name) => call.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value ?? "";
                string game = P("AppType"), user = P("UserID");
                object result;
                switch (op)
                {
                    case "UserLoadingPack":
                        user = UserId(P("ExAttribute"));
                        Users[user] = P("ExAttribute");
                        result = new SUserLoadPackBack
                        {
                            AppEject = new List<SAppEject>(),
                            AppUri = D.AppUri.Select(a => new SAppUri { UriName = a.Key, Uri = Base + a.Value }).ToList(),
                            LotteryDatas = History(game),
                            UserInfo = new SUserInfo { AppType = game, ExAttribute = P("ExAttribute"), UserID = user },
                            UserLoadState = new SUserLoadState { LoadState = true }
                        };
                        break;
                    case "FreeUserReport":
                        bool known = Users.ContainsKey(user);
                        result = new SUserState { UserState = known, StateMessage = known ? null : "unknown user" };
                        break;
                    case "FreeUserOut":
                        Users.TryRemove(user, out _);
                        result = null;
                        break;
                    case "GetLotteryIndex": result = History(game).Where(a => string.CompareOrdinal(a.Expect, P("startIndexIusse")) >= 0).ToList(); break;
                    case "GetLotteryNewst": result = History(game, 1); break;
                    case "GetLotteryAll": result = History(game); break;
                    case "GetLotteryNewest": result = Newest(game, P("topTag")); break;
                    case "GetLotteryIndexs": result = History(game).Where(a => P("indexIusse").Split(',').Contains(a.Expect)).ToList(); break;
                    default: throw new InvalidOperationException("unknown operation " + op);
                }
                var ms = new MemoryStream();
                using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    w.WriteStartElement("s", "Envelope", Soap.NamespaceName);
                    w.WriteStartElement("s", "Body", Soap.NamespaceName);
                    w.WriteStartElement(op + "Response", Tempuri);
                    if (result != null) new DataContractSerializer(result.GetType(), op + "Result", Tempuri).WriteObject(w, result);
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                return ms.ToArray();
            }
            catch (Exception ex)
            {
                status = 500;
                return Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
                    new XElement(Soap + "Body", new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", ex.Message)))).ToString());
            }
        }
    }
}
