/*
 * Turns raw bytes or streams into objects, either as plain JSON through DataContractJsonSerializer
 * or as Base64 text holding GZip-compressed JSON. The two zip paths differ only in that
 * ZyGetJsonZip passes the text through ZyRuleDataUtils.subWord before Base64 decoding. Errors
 * while deserializing JSON give default(T), but Base64 and GZip errors are not caught here and
 * reach the caller.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.Text;

namespace elreTra
{
    class ComHelper
    {
        /// <summary>
        /// Json反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bytes"></param>
        /// <returns></returns>
        internal static T JsonDeserialize<T>(byte[] bytes)
        {
            try
            {
                // An empty array gives default(T), which is null for class types; a null array
                // throws inside the try and also ends as default(T).
                if (bytes.Length == 0)
                    return default(T);
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    return (T)serializer.ReadObject(ms);
                }
            }
            catch (Exception ex)
            {
                // Invalid JSON also gives default(T), so callers cannot tell bad data from empty
                // input.
                return default(T);
            }
        }

        /// <summary>
        /// Json+GZip+Base64 到对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="stream"></param>
        /// <returns></returns>
        internal static T GetJsonZip<T>(Stream stream)
        {
            // The whole stream is read as UTF-8 text, and disposing the StreamReader closes the
            // caller's stream too.
            byte[] bytes = GetFromBase64(stream);
            // Content that decodes to zero bytes ends here, before GZip is tried.
            if (bytes.Length == 0) { return default(T); }

            bytes = GetGzipDecompress(bytes);

            return JsonDeserialize<T>(bytes);
        }

        internal static T ZyGetJsonZip<T>(Stream stream)
        {
            byte[] bytes = ZyGetFromBase64(stream);
            if (bytes.Length == 0) { return default(T); }

            bytes = GetGzipDecompress(bytes);

            return JsonDeserialize<T>(bytes);
        }

        private static byte[] ZyGetFromBase64(Stream stream)
        {
            using ( var sr = new StreamReader( stream ,Encoding.UTF8 ))
            {
                string str = sr.ReadToEnd();
                // subWord runs on the full text before the Base64 decode.
                return Convert.FromBase64String(ZyRuleDataUtils.subWord( str ));
            }
        }

        private static byte[] GetFromBase64(Stream stream)
        {
            using ( var sr = new StreamReader( stream ,Encoding.UTF8 ))
            {
                string str = sr.ReadToEnd();
                return Convert.FromBase64String( str );
            }
        }

        /// <summary>
        /// Gzip解压
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static byte[] GetGzipDecompress(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (MemoryStream stream = new MemoryStream(bytes, 0, bytes.Length))
                {
                    // Data that is not valid GZip makes CopyTo throw, and the error reaches the
                    // caller.
                    GZipStream gzip = new GZipStream(stream, CompressionMode.Decompress);
                    gzip.CopyTo(ms);
                    gzip.Close();
                    return ms.ToArray();
                }
            }
        }
    }
}
