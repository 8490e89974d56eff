using System;
using System.Collections.Generic;
using System.Linq;
using elreTra.ProtocolParser;
using elreTra.ProtocolArgs;
using System.Runtime.CompilerServices;

namespace elreTra.LotterySer
{
    /// <summary>
    /// 数据接收协议解析器
    /// </summary>
    public class ReceiveProtocolParser : ProtocolParserCore
    {
        /// <summary>
        /// Guards the cache buffer. Socket callbacks append to it while the parser drains it, and
        /// the two may run on different threads.
        /// </summary>
        private object _receiveBufferLock;
        private byte[] _cacheBufferData { get; set; }

        #region ReceiveProtocolParser() 接收数据协议解析器

        /// <summary>
        /// 接收数据协议解析器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReceiveProtocolParser()
        {
            this._receiveBufferLock = new object();
            this._cacheBufferData = new byte[0];
        }

        #endregion

        #region AddReceiveProtocolCache(byte[] buffer, int offset, int count) 添加缓存到解析区

        /// <summary>
        /// 添加缓存到解析区
        /// </summary>
        /// <param name="buffer">数据缓冲区</param>
        /// <param name="offset">缓冲区的偏移量</param>
        /// <param name="count">缓冲区的数据大小</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddReceiveProtocolCache(byte[] buffer, int offset, int count)
        {
            lock (this._receiveBufferLock)
            {
                // Appends by copying into a new array of combined length. For example, 10 cached
                // bytes plus a count of 6 gives a 16-byte array with the new bytes at offset 10.
                // The caller must ensure that offset plus count fits inside buffer.
                byte[] data = new byte[this._cacheBufferData.Length + count];
                Array.Copy(this._cacheBufferData, 0, data, 0, this._cacheBufferData.Length);
                Array.Copy(buffer, offset, data, this._cacheBufferData.Length, count);
                this._cacheBufferData = data;
            }
        }

        #endregion

        #region GetReveiveProtocolPack()

        /// <summary>
        /// 获得一组完整数据协议包
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<CommandToken> GetReveiveProtocolPack()
        {
            lock (this._receiveBufferLock)
            {
                List<CommandToken> commands = new List<CommandToken>();
                #region 从缓冲区中获得一组完整数据协议包

                // Extracts every complete packet currently buffered and keeps any trailing partial
                // packet for the next call.
                int startIndex = 0;
                int packetEnd = 0;
                CommandToken command = null;
                bool status = false;
                do
                {
                    // The parser reports the end of the packet it read through packetEnd. That
                    // value becomes the next start position and, after the loop, the number of
                    // leading bytes to drop, so it is treated as an absolute position in the
                    // buffer.
                    status = base.GetProtocolElement(this._cacheBufferData, startIndex, this._cacheBufferData.Length, ref command, ref packetEnd);
                    if (status)
                    {
                        startIndex = packetEnd;
                        commands.Add(command);
                    }
                } while (status);
                {
                    #region 将以前的数据片段都删除

                    // Keeps only the bytes after the last complete packet. For example, with a
                    // 100-byte buffer whose packets end at 80, the 20 remaining bytes stay cached.
                    // If no packet was found and packetEnd is still 0, the whole buffer is
                    // kept.
                    byte[] data = new byte[this._cacheBufferData.Length - packetEnd];
                    Array.Copy(this._cacheBufferData, packetEnd, data, 0, data.Length);
                    this._cacheBufferData = data;

                    #endregion
                }

                #endregion

                // Returns packets sorted by command index rather than arrival order. OrderBy is
                // stable, so packets with the same index keep the order in which they arrived.
                return commands.OrderBy(a => a.Index).ToList();
            }
        }

        #endregion

        #region Dispose() 释放类所占用的资源

        /// <summary>
        /// 释放类所占用的资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Clears only the cached bytes, leaving the parser usable afterwards. Tokens already
            // returned are not affected.
            lock (this._receiveBufferLock)
            {
                this._cacheBufferData = new byte[0];
            }
        }

        #endregion
    }
}
