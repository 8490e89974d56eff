/*
 * Looks up TXT records at one chosen DNS server and returns their texts, turning any failure into
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DnsClient;

namespace elreTra.Dnspack
{
    /// <summary>
    /// DNS记录类型(值为DNS类型码)
    /// </summary>
    public enum QueryType
    {
        TXT = 16
    }

    public class DnsHelper
    {
        /// <summary>
        /// 向指定DNS服务器("ip"或"ip:port",默认端口53)查询记录,每条TXT记录的字符串连接为一项;超时或出错返回空列表
        /// </summary>
        public List<string> Search(string name, QueryType type, string dnsServer, object option)
        {
            try
            {
                // An address without a port parses with port 0 and is given 53, and an explicit
                // port is kept; an unparsable string throws into the catch and yields an empty
                // list.
                var server = IPEndPoint.Parse(dnsServer);
                if (server.Port == 0) server.Port = 53;
                // With two seconds, no retries and no cache, each call asks the server afresh and
                // gives up quickly.
                var client = new LookupClient(new LookupClientOptions(server) { Timeout = TimeSpan.FromSeconds(2), Retries = 0, UseCache = false });
                var result = client.Query(name, (DnsClient.QueryType)type);
                return result.Answers.TxtRecords().Select(a => string.Concat(a.Text)).ToList();
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }
    }
}
