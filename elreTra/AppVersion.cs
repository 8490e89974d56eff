/*
 * Asks the given DNS server for the TXT record named "version" and returns the download address of
 * a newer app, or an empty string when there is no update or anything fails. The record's JSON
 * gives the app version and URI, and it can also give a version and URI for DevicePackage.dll in
 * the base directory. When that package is missing or older, it is downloaded first, and the app
 * URI is returned only if that download succeeds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using elreTra.Dnspack;

namespace elreTra
{
    public class AppVersion
    {
        /// <summary>
        /// 比较新版本
        /// </summary>
        /// <param name="dnsIp">指定DNS服务器</param>
        /// <returns>返回新版下载地址.为空:已是最新版</returns>
        public string CompareVersion( string dnsIp )
        {
            string newUri = string.Empty;

            try
            {
                DnsHelper dns = new DnsHelper();
                List<string> textItems = dns.Search( "version", QueryType.TXT ,dnsIp , null );
                if ( textItems.Count >= 1 )
                {
                    Match match = Regex.Match( textItems[0], "{.*}" ,RegexOptions.Multiline);
                    CVersion verData = ComHelper.JsonDeserialize<CVersion>( Encoding.UTF8.GetBytes( match.Value ) );
                    // verData is null when the record has no braces or holds invalid JSON. Both
                    // app and appuri must be present to go on.
                    if ( verData != null && !string.IsNullOrEmpty( verData.app ) && !string.IsNullOrEmpty( verData.appuri ) )
                    {
                        // The running version comes from the file version attribute of the WPF
                        // application's resource assembly, so this needs a running WPF
                        // Application.
                        string appVersion = ((AssemblyFileVersionAttribute)System.Windows.Application.ResourceAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version;
                        // Version.Parse compares part by part, so "1.10.0" is newer than "1.2.0"
                        // because 10 > 2. A malformed string throws, and the outer catch then
                        // returns an empty string.
                        if ( Version.Parse(verData.app).CompareTo(Version.Parse(appVersion))>0 )
                        {
                            // When the package needs refreshing, the app URI is given only if
                            // UpDateUpFile reports success; otherwise newUri stays empty.
                            if ( CompareUpFile( verData ) )
                            {
                                BaseMethod.DownUpFile downUpFile = new BaseMethod.DownUpFile();
                                if ( downUpFile.UpDateUpFile( verData.upuri ) )
                                {
                                    newUri = verData.appuri;
                                }
                            }
                            else
                            {
                                newUri = verData.appuri;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return newUri;
        }

        /// <summary>
        /// 是否和主程序版本不一致
        /// </summary>
        /// <returns></returns>
        private bool CompareUpFile( CVersion upInfo )
        {
            // Both up and upuri must be set; otherwise the result is false and no package step
            // runs.
            if ( !string.IsNullOrEmpty( upInfo.up ) && !string.IsNullOrEmpty( upInfo.upuri ) )
            {
                string upFileName = AppDomain.CurrentDomain.BaseDirectory + "DevicePackage.dll";
                // A missing package counts as outdated, so it is always downloaded.
                if ( ! File.Exists( upFileName ) )
                {
                    return true;
                }
                string localVersion = FileVersionInfo.GetVersionInfo( upFileName ).FileVersion;
                if ( Version.Parse(upInfo.up).CompareTo(Version.Parse(localVersion))>0 )
                {//本地为旧版
                    return true;
                }
            }

            return false;
        }
    }

    #region Json

    /// <summary>
    /// The JSON keys app, appuri, up and upuri map directly onto these members.
    /// </summary>
    [DataContract]
    public class CVersion
    {
        [DataMember]
        internal string app { get; set; }
        [DataMember]
        internal string appuri { get; set; }
        [DataMember]
        internal string up { get; set; }
        [DataMember]
        internal string upuri { get; set; }
    }

    #endregion
}
