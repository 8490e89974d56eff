using System;

namespace elreTra
{
    /// <summary>
    /// 服务器返回信息
    /// </summary>
    public class ServerArgs : EventArgs
    {
        /// <summary>
        /// 发出请求的通讯类
        /// </summary>
        public WebSerApp Source { get; set; }
        /// <summary>
        /// 错误信息(空:成功)
        /// </summary>
        public string Error { get; set; }
        /// <summary>
        /// 回调内容
        /// </summary>
        public string State { get; set; }
    }
}
