/*
 * Looks for a newer build of the program and probes servers for a working address. GetUpAppUri has
 * VersionInfo send the same TXT query to a list of DNS resolvers in parallel, with one GetUpInfo
 * per resolver. The first non-empty record, or the last answer when none has one, reaches
 * ver_DnsUpInfoCompleted. That method parses JSON out of the record, compares versions and raises
 * UpAppCompleted with the update address or an empty string. SerUri fans out the same way through
 * SerFirstTest and reports the first address whose test answers "ok", or a fixed message once all
 * have failed. Each fan-out class keeps a lock-guarded dictionary of pending targets and sets it
 * to null once it reports, so it reports at most once per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Diagnostics;
using elreTra.BaseMethod;
using System.Text.RegularExpressions;
using elreTra.Dnspack;

namespace elreTra.UpApp
{
    /// <summary>
    /// 程序更新类(公共)
    /// </summary>
    public class UpApp
    {
        /// <summary>
        /// 更新程序文件名
        /// </summary>
        public const string UpAppExeName = "UpApp.exe";
        /// <summary>
        /// 查找更新所用DNS服务器("ip" 或 "ip:port"),启动时由设置赋值;为空时用默认列表
        /// </summary>
        public static List<string> DnsServers;
        /// <summary>
        /// 查找更新结束事件
        /// </summary>
        public event EventHandler UpAppCompleted;
        /// <summary>
        /// 查找更新
        /// </summary>
        public void GetUpAppUri()
        {
            // A fresh VersionInfo is made for each lookup, since its pending dictionary is set to
            // null once it has reported.
            var ver = new VersionInfo();
            ver.DnsUpInfoCompleted += new VersionInfo.DelegateDnsUpInfo(ver_DnsUpInfoCompleted);
            ver.GetVersionInfo();
        }

        /// <summary>
        /// 获取DNS更新完成委托
        /// </summary>
        /// <param name="dns"></param>
        /// <param name="dnsUpTxt"></param>
        private void ver_DnsUpInfoCompleted(string dns, string dnsUpTxt)
        {
            // Stays empty unless every check below passes, so an empty string raised through
            // UpAppCompleted means either no update or a failed lookup.
            var appUri = string.Empty;
            if (!string.IsNullOrEmpty(dnsUpTxt))
            {
                try
                {
                    // Without Singleline, the dot does not cross line breaks, so the JSON must sit
                    // on one line. The greedy match runs from the first { to the last } on that
                    // line, and with no match Value is an empty string.
                    var match = Regex.Match(dnsUpTxt, @"\{.+\}", RegexOptions.Multiline);
                    var ver = ComHelper.JsonDeserialize<CVersion>(Encoding.UTF8.GetBytes(match.Value));

                    //与dns正常连通后
                    if (ver != null && !String.IsNullOrEmpty(ver.app) && !String.IsNullOrEmpty(ver.appuri))
                    {
                        // File version of the WPF resource assembly. Indexing [0] throws if the
                        // attribute is absent, and like any parse error here it is swallowed by
                        // the catch below, leaving appUri empty.
                        var appVersion =
                            ((AssemblyFileVersionAttribute)
                                Application.ResourceAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false
                                    )[0]).Version;
                        if (Version.Parse(ver.app).CompareTo(Version.Parse(appVersion)) > 0)
                        {
                            //存在上传程序包
                            if (CompareUpFile(ver))
                            {
                                // The updater itself is refreshed first, and the main update
                                // address is reported only if UpDateUpFile returns true.
                                var downUpFile = new DownUpFile();
                                if (downUpFile.UpDateUpFile(ver.upuri))
                                {
                                    appUri = ver.appuri;
                                }
                            }
                            else
                            {
                                // No newer updater is listed or needed, so the address is reported
                                // directly.
                                appUri = ver.appuri;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Raised on every path, with the address string passed as sender rather than this
            // object; the dns argument is not used.
            UpAppCompleted(appUri, new EventArgs());
        }

        /// <summary>
        /// 检查安装更新是否可行
        /// </summary>
        /// <param name="upInfo">获取的更新信息</param>
        /// <returns></returns>
        private bool CompareUpFile(CVersion upInfo)
        {
            // Both the updater version and its download address must be present, otherwise no
            // updater refresh is attempted.
            if (!string.IsNullOrEmpty(upInfo.up) && !string.IsNullOrEmpty(upInfo.upuri))
            {
                var upPath = AppDomain.CurrentDomain.BaseDirectory + UpAppExeName;
                // A missing local updater always counts as needing the download.
                if (!File.Exists(upPath)) return true;
                // FileVersion can be null for a file without a version resource; Version.Parse
                // then throws and the caller's catch leaves appUri empty.
                var upAppVersion = FileVersionInfo.GetVersionInfo(upPath).FileVersion;
                if (Version.Parse(upInfo.up).CompareTo(Version.Parse(upAppVersion)) > 0)
                    return true;
            }
            return false;
        }
    }


    /// <summary>
    /// 服务器连接测试类
    /// </summary>
    public class SerUri
    {
        /// <summary>
        /// Guards _dicSerUri, which is written both by GetSerUri and by callbacks arriving on task
        /// threads.
        /// </summary>
        private object _dicSerUriLock;
        /// <summary>
        /// 结果容器(本地)
        /// </summary>
        private Dictionary<string, bool> _dicSerUri;
        /// <summary>
        /// 服务器连接完毕事件
        /// </summary>
        public event DelegateSerUri SerUriCompleted;
        /// <summary>
        /// 服务器连接完毕事件委托
        /// </summary>
        /// <param name="serUri"></param>
        public delegate void DelegateSerUri(string serUri);

        /// <summary>
        /// 连接测试类构造函数
        /// </summary>
        public SerUri()
        {
            _dicSerUriLock = new object();
            _dicSerUri = new Dictionary<string, bool>();
        }

        /// <summary>
        /// 获取可以用的服务器地址
        /// </summary>
        /// <param name="serList">服务地址容器</param>
        public void GetSerUri(List<string> serList)
        {
            // Held until every address is listed, so an early answer waits for the whole list.
            lock (_dicSerUriLock)
            {
                // An empty list starts no test, so SerUriCompleted is never raised.
                foreach (var uri in serList)
                {
                    // false marks an address as still pending. A duplicate address shares one
                    // entry while still starting its own test.
                    _dicSerUri[uri] = false;
                    var ser = new SerFirstTest();
                    ser.BackUriCompleted += ser_BackUriCompleted;
                    Task.Factory.StartNew(() => ser.StartTest(uri));
                }
            }
        }

        /// <summary>
        /// 连接完毕方法(连接测试时执行)
        /// </summary>
        /// <param name="uri">连接地址</param>
        /// <param name="serState">连接状态</param>
        void ser_BackUriCompleted(string uri, bool serState)
        {
            // Callbacks from parallel tests are serialized here, so the null check and the report
            // happen as one step.
            lock (_dicSerUriLock)
            {
                // null means a result was already reported, so late answers are dropped.
                if (_dicSerUri != null)
                {
                    _dicSerUri[uri] = true;
                    // The first address to pass wins, and nulling the dictionary stops the
                    // remaining answers from reporting again.
                    if (serState)
                    {
                        _dicSerUri = null;
                        SerUriCompleted(uri);
                        return;
                    }
                    // No entries are pending and none passed, so the fixed failure message is
                    // raised in place of an address. Example: with three addresses all answering
                    // false, this is reached on the third answer.
                    if (_dicSerUri.Values.Count(a => a == false) <= 0)    //检查是否所有返回
                    {
                        _dicSerUri = null;
                        SerUriCompleted("服务器连接异常,请稍后尝试");
                    }
                }
            }
        }
    }

    /// <summary>
    /// 服务器地址连接类
    /// </summary>
    class SerFirstTest
    {
        /// <summary>
        /// 结束通知事件
        /// </summary>
        public event DelegateBackUri BackUriCompleted;
        /// <summary>
        /// 结束通知事件委托
        /// </summary>
        /// <param name="uri">服务器地址</param>
        /// <param name="serState">连接状态</param>
        public delegate void DelegateBackUri(string uri, bool serState);

        /// <summary>
        /// 开始连接测试(规定时间内不可连接或者无连接各情况_则返回异常)
        /// </summary>
        /// <param name="uri">待测地址</param>
        internal void StartTest(string uri)
        {
            // Any failure, including a timeout under the 5000 ms limits or a response that cannot
            // be parsed, is reported as an unreachable address.
            try
            {
                var ser = new WebSerApp();
                //检查服务器链接可行性
                var testResult = ser.SerDown<string>(uri + "/Common/TestCon", new Dictionary<string, string>(), 5000, 5000);
                // Only the exact body "ok" counts as reachable.
                if (!String.IsNullOrEmpty(testResult) && testResult.Equals("ok"))
                {
                    BackUriCompleted(uri, true);
                }
                else
                {
                    BackUriCompleted(uri, false);
                }
            }
            catch (Exception)
            {
                BackUriCompleted(uri, false);
            }
            return;
        }
    }

    /// <summary>
    /// 获取服务器更新信息类
    /// </summary>
    class VersionInfo
    {
        /// <summary>
        /// 所有连接结束通知事件
        /// </summary>
        public event DelegateDnsUpInfo DnsUpInfoCompleted;
        /// <summary>
        /// 所有连接结束通知事件委托
        /// </summary>
        /// <param name="dns">最初的URI地址</param>
        /// <param name="upInfo">解析出的升级信息</param>
        public delegate void DelegateDnsUpInfo(string dns, string upInfo);
        /// <summary>
        /// 结果集线程安全锁
        /// </summary>
        private object _dicUpInfoLock;
        /// <summary>
        /// 结果集
        /// </summary>
        private Dictionary<string, bool> _dicUpInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public VersionInfo()
        {
            _dicUpInfoLock = new object();
            _dicUpInfo = new Dictionary<string, bool>();
        }

        /// <summary>
        /// 获取更新信息(异步完成查找[有笨味道的地方 TXT一条解析处理便退出])
        /// </summary>
        public void GetVersionInfo()
        {
            // Resolvers set at startup are used as given, and only a null list falls back to the
            // built-in one. An empty list starts no query, so DnsUpInfoCompleted never fires.
            var dnsIps = UpApp.DnsServers ?? new List<string>()
                             {
                                 "114.114.114.114",
                                 "114.114.115.115",
                                 "223.5.5.5",
                                 "223.6.6.6",
                                 "210.22.70.3",
                                 "210.22.84.3",
                                 "222.172.200.68",
                                 "61.132.163.68",
                                 "202.102.133.67",
                                 "202.102.192.68",
                                 "202.102.13.141",
                                 "202.102.35.199",
                                 "202.102.213.68",
                                 "202.102.227.68",
                                 "180.168.255.18",
                                 "202.99.224.8",
                                 "202.99.96.68",
                                 "202.96.128.86"
                             };
            // Held until every resolver is listed, so an early answer waits for the whole list.
            lock (_dicUpInfoLock)
            {
                foreach (var ip in dnsIps)
                {
                    // Keys are resolver addresses, and false means no answer yet.
                    _dicUpInfo[ip] = false;
                    var get = new GetUpInfo();
                    get.BackUpInfoCompleted += get_BackUpInfoCompleted;
                    Task.Factory.StartNew(() => get.StartGet(ip));
                }
            }
        }

        /// <summary>
        /// 解析完成处理
        /// </summary>
        /// <param name="dnsIp">Dns地址</param>
        /// <param name="upInfo"></param>
        void get_BackUpInfoCompleted(string dnsIp, string upInfo)
        {
            lock (_dicUpInfoLock)
            {
                if (_dicUpInfo != null)
                {
                    _dicUpInfo[dnsIp] = true;
                    // The first resolver to return a non-empty TXT record wins, even if others
                    // would return something different.
                    if (!String.IsNullOrEmpty(upInfo))
                    {
                        _dicUpInfo = null;
                        DnsUpInfoCompleted(dnsIp, upInfo);
                        return;
                    }
                    if (_dicUpInfo.Values.Count(a => a == false) <= 0)    //检查是否所有返回
                    {
                        _dicUpInfo = null;
                        // When every resolver answered empty, null is raised together with the
                        // address of the last one to answer.
                        DnsUpInfoCompleted(dnsIp, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取服务器更新信息类
    /// </summary>
    class GetUpInfo
    {
        /// <summary>
        /// 结束通知事件
        /// </summary>
        public event DelegateUpInfo BackUpInfoCompleted;
        /// <summary>
        /// 结束通知事件委托
        /// </summary>
        /// <param name="dnsIp">Dns地址</param>
        /// <param name="upInfo">包含URI的升级TXT信息</param>
        public delegate void DelegateUpInfo(string dnsIp, string upInfo);


        /// <summary>
        /// 开始连接查找升级信息流程(规定时间内不可连接或者无连接各情况_则返回异常)
        /// </summary>
        /// <param name="dnsIp">待更新Dns服务器地址</param>
        internal void StartGet(string dnsIp)
        {
            // Stays empty when the query returns no records or throws.
            var upInfo = String.Empty;
            try
            {
                var dns = new DnsHelper();
                var textItems = dns.Search("_update.appupdate.example", QueryType.TXT, dnsIp, null);
                // Only the first TXT record is used.
                if (textItems.Count >= 1)
                {
                    upInfo = textItems[0];
                }
            }
            finally
            {
                // The finally raises the callback even if the DNS query throws, so the resolver is
                // still counted as answered; the exception then leaves the task.
                BackUpInfoCompleted(dnsIp, upInfo);
            }
        }
    }
}
