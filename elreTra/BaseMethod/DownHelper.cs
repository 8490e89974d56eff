/*
 * Fetches data over HTTP and reads gzip-compressed ArrayLists serialized with BinaryFormatter,
 * either from the network or from a local file. Every HTTP method appends a time parameter holding
 * DateTime.Now.Ticks when the URI contains no '?'; a URI that already has a query is sent
 * unchanged. Deserialization goes through UBinders, which admits types from the executing assembly
 * plus two mscorlib types and throws for any other type. The network methods swallow failures and
 * return null, false or an empty list, while GetZipFileList lets exceptions reach its callers.
 */
namespace elreTra.BaseMethod
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml.Linq;

    internal class DownHelper
    {
        #region GZIP压缩 

        #region 序列化Down下载枚举数据成XML
        internal static XElement HttpDownXaml(string downUri)
        {
            if (!string.IsNullOrEmpty(downUri))
            {
                downUri = downUri.Contains("?") ? downUri : string.Format("{0}?time={1}", downUri, DateTime.Now.Ticks);
                try
                {
                    var httpRequest = WebRequest.Create(downUri) as HttpWebRequest;
                    httpRequest.Timeout = 3000;
                    httpRequest.ReadWriteTimeout = 2000;
                    using (var stream = (httpRequest.GetResponse() as HttpWebResponse).GetResponseStream())
                    {
                        return XElement.Load(stream);
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// 解析备用域名IP文件
        /// </summary>
        internal static List<IPEndPoint> DownAddressBack(string uri)
        {
            // Uses 3000/2000 ms timeouts. Only entries with IsUse set and a non-empty IP are kept.
            // For example, IDs 5, 2 and 9, with 9 not in use, yield endpoints for 2 and then 5.
            // Endpoints are added one by one, so an IP that IPAddress.Parse rejects partway
            // through returns the endpoints built before it.
            var endPoints = new List<IPEndPoint>();
            try
            {
                var list = HttpDownFile(uri, 3000, 2000);
                if (list.Count >= 1)
                {
                    var ipList = new List<ZipIpInfo>();
                    foreach (ZipIpInfo item in list)
                    {
                        if (item.IsUse && !string.IsNullOrEmpty(item.IP))
                        {
                            ipList.Add(item);
                        }
                    }

                    // OrderBy is a stable sort, so entries with equal IDs keep their downloaded
                    // order.
                    foreach (var item in ipList.OrderBy(a => a.ID))
                    {
                        endPoints.Add(new IPEndPoint(IPAddress.Parse(item.IP), item.Port));
                    }
                }
            }
            catch (Exception)
            {
            }
            return endPoints;
        }

        #region 下载文件到本地
        /// <summary>
        /// 下载服务器文件，保存到本地
        /// </summary>
        internal static bool HttpDownFile(string downUri, string saveFilePath)
        {
            if (!string.IsNullOrEmpty(downUri))
            {
                try
                {
                    downUri = downUri.Contains("?") ? downUri : string.Format("{0}?time={1}", downUri, DateTime.Now.Ticks);

                    // If saveFilePath is a bare file name, GetDirectoryName yields an empty
                    // string, CreateDirectory throws, and the method falls into the catch below
                    // and returns false.
                    if (!Directory.Exists(Path.GetDirectoryName(saveFilePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(saveFilePath));
                    }

                    var httpRequest = WebRequest.Create(downUri) as HttpWebRequest;
                    httpRequest.Timeout = 3000;
                    httpRequest.ReadWriteTimeout = 2000;
                    using (var resStream = (httpRequest.GetResponse() as HttpWebResponse).GetResponseStream())
                    {
                        using (Stream writeStream = new FileStream(saveFilePath, FileMode.Create))
                        {
                            // Copies the body in 1024-byte chunks until Read returns 0, which
                            // marks the end of the response stream.
                            var buffer = new byte[1024];
                            var size = resStream.Read(buffer, 0, buffer.Length);
                            while (size > 0)
                            {
                                writeStream.Write(buffer, 0, size);
                                size = resStream.Read(buffer, 0, buffer.Length);
                            }
                            writeStream.Close();
                            resStream.Close();
                        }
                    }

                    // This is reached only after the whole body has been written.
                    return true;
                }
                catch (Exception)
                {
                    // After any failure, the target is recreated as an empty file, truncating
                    // whatever a partial download left behind. The method still returns false, and
                    // an error here is ignored too.
                    try
                    {
                        using (new FileStream(saveFilePath, FileMode.Create)) { }
                    }
                    catch (Exception) { }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Restricts which types BinaryFormatter may create while deserializing downloaded or local
        /// data.
        /// </summary>
        internal class UBinders : SerializationBinder
        {
            private static readonly string[] AllowedSystemTypes =
            {
                "System.Collections.ArrayList",
                "System.Guid"
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // This lookup ignores assemblyName, so any type defined in the executing assembly
                // is accepted whatever assembly the stream names.
                var type = Assembly.GetExecutingAssembly().GetType(typeName);
                if (type != null)
                {
                    return type;
                }
                if (assemblyName != null
                    && assemblyName.StartsWith("mscorlib", StringComparison.Ordinal)
                    && Array.IndexOf(AllowedSystemTypes, typeName) >= 0)
                {
                    return typeof(object).Assembly.GetType(typeName);
                }
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }


        /// <summary>
        /// GZIP压缩包，接收后序列化为指定对象
        /// </summary>
        internal static ArrayList HttpDownFile(string downUri, int timeOut, int readTimeOut)
        {
            var arrList = new ArrayList();
            if (!string.IsNullOrEmpty(downUri))
            {
                try
                {
                    downUri = downUri.Contains("?") ? downUri : string.Format("{0}?time={1}", downUri, DateTime.Now.Ticks);
                    var httpRequest = WebRequest.Create(downUri) as HttpWebRequest;
                    httpRequest.Timeout = timeOut;
                    httpRequest.ReadWriteTimeout = readTimeOut;
                    using (var resStream = (httpRequest.GetResponse() as HttpWebResponse).GetResponseStream())
                    {
                        using (Stream memStream = new MemoryStream())
                        {
                            // leaveOpen is true, so disposing the GZipStream does not close
                            // resStream; the outer using closes it. The body is fully decompressed
                            // into memory first because BinaryFormatter reads from the rewound
                            // MemoryStream.
                            using (var gzipStream = new GZipStream(resStream, CompressionMode.Decompress, true))
                            {
                                var buffer = new byte[4096];
                                int size;
                                while ((size = gzipStream.Read(buffer, 0, buffer.Length)) != 0)
                                {
                                    memStream.Write(buffer, 0, size);
                                }
                            }

                            memStream.Flush();
                            // Without rewinding, Deserialize would start at the end of the written
                            // data and throw.
                            memStream.Position = 0;
                            var formatter = new BinaryFormatter();
                            formatter.Binder = new UBinders();
                            arrList = (ArrayList)formatter.Deserialize(memStream);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return arrList;
        }

        #endregion
        /// <summary>
        /// 获取压缩包内文件列表信息
        /// </summary>
        internal static ArrayList GetZipFileList(string zipFilePath)
        {
            if (File.Exists(zipFilePath))
            {
                using (var fileStream = File.OpenRead(zipFilePath))
                {
                    using (Stream memStream = new MemoryStream())
                    {
                        using (var gzipStream = new GZipStream(fileStream, CompressionMode.Decompress, true))
                        {
                            var buffer = new byte[4096];
                            int size;
                            while ((size = gzipStream.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                memStream.Write(buffer, 0, size);
                            }
                        }

                        memStream.Flush();
                        memStream.Position = 0;
                        var formatter = new BinaryFormatter();
                        formatter.Binder = new UBinders();
                        return (ArrayList)formatter.Deserialize(memStream);
                    }
                }
            }
            return new ArrayList();
        }
    }
}
