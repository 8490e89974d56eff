/*
 * Holds one protocol message (a short index plus header and state strings and a content object),
 * which ProtocolParserCore packs into bytes and reads back; Dispose clears the payload fields.
 */
using System;
using System.Runtime.CompilerServices;

namespace elreTra.ProtocolArgs
{
    public class CommandToken : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Only the payload is reset here; Index keeps its value, so a disposed token still
            // reports its old index.
            this.Header = string.Empty;
            this.Content = null;
            this.State = string.Empty;
            System.GC.ReRegisterForFinalize(this);
        }

        /// <summary>
        /// 索引
        /// </summary>
        public short Index { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        /// <summary>
        /// 序列化的头部类对象值
        /// </summary>
        public string Header { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        /// <summary>
        /// 序列化的内容类对象值
        /// </summary>
        public object Content { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        /// <summary>
        /// 序列化的设置类对象值
        /// </summary>
        public string State { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
    }
}
