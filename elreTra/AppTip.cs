/*
 * Reads a tip text and link from the TXT record named "tip" on the given DNS server. It takes the
 * first brace-enclosed span on a single line of the first record and deserializes it as JSON. Any
 * failure leaves both outputs empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using elreTra.Dnspack;

namespace elreTra
{
    public class AppTip
    {
        public void GetAppTip( string dnsIp,out string tip, out string tipUri )
        {
            tip = string.Empty;
            tipUri = string.Empty;

            try
            {
                DnsHelper dns = new DnsHelper();
                List<string> textItems = dns.Search("tip", QueryType.TXT, dnsIp, null);
                if ( textItems.Count >= 1 )
                {
                    Match match = Regex.Match(textItems[0], "{.*}", RegexOptions.Multiline);
                    // With no braces the match value is empty, so JsonDeserialize returns null and
                    // reading data.tip throws; the catch below turns that into empty outputs.
                    CTip data = ComHelper.JsonDeserialize<CTip>(Encoding.UTF8.GetBytes(match.Value));
                    tip = data.tip;
                    tipUri = data.tipuri;
                }
            }
            catch (Exception ex)
            {
                tip = string.Empty;
                tipUri = string.Empty;
            }

        }

        #region Json

        [DataContract]
        class CTip
        {
            [DataMember]
            internal string tip { get; set; }
            [DataMember]
            internal string tipuri { get; set; }
        }

        #endregion
    }
}
