using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using elreTra.BaseMethod;

namespace elreTra
{
    /// <summary>
    /// 服务器通讯类
    /// </summary>
    public class WebSerApp
    {
        /// <summary>
        /// 下载完毕事件
        /// </summary>
        public event DelegateDownData DownCompleted;
        /// <summary>
        /// 下载完毕处理委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">下载信息</param>
        public delegate void DelegateDownData(object sender, ServerArgs e);

        /// <summary>
        /// 服务器通讯方法（同步）
        /// </summary>
        /// <typeparam name="T">下载后需要系列化成的类型对象</typeparam>
        /// <param name="url">WCF服务地址</param>
        /// <param name="param">参数</param>
        /// <param name="timeOut">超时限制 单位：毫秒</param>
        /// <param name="readTimeOut">无通讯存活限制 单位：毫秒</param>
        /// <returns>T对象</returns>
        public T SerDown<T>(string url, Dictionary<string, string> param, int timeOut, int readTimeOut)
        {
            return DownTask<T>(url, param, timeOut, readTimeOut);
        }

        /// <summary>
        /// 服务器通讯方法（异步）
        /// </summary>
        /// <typeparam name="T">下载后需要系列化成的类型对象</typeparam>
        /// <param name="url">WCF服务地址</param>
        /// <param name="param">参数</param>
        public void SerDownAsyn<T>(string url, Dictionary<string, string> param)
        {
            Task.Factory.StartNew(() => DownTaskAsyn<T>(url, param, 5000, 5000));
        }

        /// <summary>
        /// 服务器通讯方法（异步）
        /// </summary>
        /// <typeparam name="T">下载后需要系列化成的类型对象</typeparam>
        /// <param name="url">WCF服务地址</param>
        /// <param name="param">参数</param>
        /// <param name="timeOut">超时限制 单位：毫秒</param>
        /// <param name="readTimeOut">无通讯存活限制 单位：毫秒</param>
        public void SerDownAsyn<T>(string url, Dictionary<string, string> param, int timeOut, int readTimeOut)
        {
            Task.Factory.StartNew(() => DownTaskAsyn<T>(url, param, timeOut, readTimeOut));
        }


        /// <summary>
        /// WCF服务异步通讯方法
        /// </summary>
        /// <typeparam name="T">下载后需要系列化成的类型对象</typeparam>
        /// <param name="url">WCF服务地址</param>
        /// <param name="param">参数</param>
        /// <param name="timeOut">超时限制 单位：毫秒</param>
        /// <param name="readTimeOut">无通讯存活限制 单位：毫秒</param>
        private void DownTaskAsyn<T>(string url, Dictionary<string, string> param, int timeOut, int readTimeOut)
        {
            try
            {
                var result = DownTask<T>(url, param, timeOut, readTimeOut);
                if (DownCompleted != null)
                    DownCompleted(result, new ServerArgs() { Error = null, Source = this });
            }
            catch (Exception e)
            {
                if (DownCompleted != null)
                    DownCompleted(null, new ServerArgs() { Error = e.Message, Source = this });
            }
        }

        /// <summary>
        /// WCF服务通讯方法
        /// </summary>
        /// <typeparam name="T">下载后需要系列化成的类型对象</typeparam>
        /// <param name="url">WCF服务地址</param>
        /// <param name="param">参数</param>
        /// <param name="timeOut">超时限制 单位：毫秒</param>
        /// <param name="readTimeOut">无通讯存活限制 单位：毫秒</param>
        /// <returns>T对象</returns>
        private T DownTask<T>(string url, Dictionary<string, string> param, int timeOut, int readTimeOut)
        {
            var requestString = string.Join("&", param.Select(a => a.Key + "=" + a.Value));

            var httpRequest = WebRequest.Create(url) as HttpWebRequest;
            httpRequest.Timeout = timeOut;
            httpRequest.ReadWriteTimeout = readTimeOut;
            var data = Encoding.UTF8.GetBytes(requestString);
            httpRequest.Method = "POST";
            httpRequest.ContentType = "application/x-www-form-urlencoded";
            httpRequest.ContentLength = data.Length;
            using (var requestStream = httpRequest.GetRequestStream()) { requestStream.Write(data, 0, data.Length); }
            httpRequest.KeepAlive = false;
            T result;
            HttpWebResponse httpResponse = httpRequest.GetResponse() as HttpWebResponse;
            Stream stream = httpResponse.GetResponseStream();
            result = ComHelper.ZyGetJsonZip<T>(stream);
            stream.Close();
            httpResponse.Close();

            return result;
        }
    }

    /// <summary>
    /// 规则用类
    /// </summary>
    class ZyRuleDataUtils
    {
        /// <summary>
        /// 截取有规则的字符串(长度+文字)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string subWord(String str)
        {
            var cutLength = 0;
            try
            {
                cutLength = int.Parse(str.Substring(0, 1)); // 取得截掉部分的总带文字字节数
                return str.Substring(1, str.Length - cutLength - 1); // 再取得去掉该部分之后的文字
            }
            catch (Exception)
            {
            }
            return str;
        }
    }
}
