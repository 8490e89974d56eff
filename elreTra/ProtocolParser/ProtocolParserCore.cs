/*
 * Turns a CommandToken into a length-prefixed byte packet and reads such packets back out of a
 * receive buffer. A packet is an 8-byte prefix (2-byte negated index, 1-byte header length, 4-byte
 * negated content length, 1-byte state length) followed by the UTF-8 header, gzip-compressed JSON
 * content and UTF-8 state. A zero index is sent as the 2-byte prefix alone. GetProtocolElement
 * reports through packetEnd where the next packet starts, so a caller can loop over a buffer
 * holding several packets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using elreTra.ProtocolArgs;
using System.Runtime.Serialization.Json;
using System.IO;
using System.IO.Compression;

namespace elreTra.ProtocolParser
{
    public class ProtocolParserCore
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal byte[] SetProtocolElement(CommandToken command)
        {
            // The index is stored negated: for Index 5 the two bytes hold -5 (FB FF in host byte
            // order on little-endian machines), and GetProtocolElement negates it back.
            byte[] indexBuffer = BitConverter.GetBytes((short)(-command.Index));
            if (command.Index == 0)
            {
                return indexBuffer;
            }
            else
            {
                // Header and state come back cut to at most 255 bytes, which lets each length fit
                // the single byte written below.
                byte[] headerBuffer = this.SetStringToByteIndex(command.Header);
                byte[] contentBuffer = this.SetJsonToZipCompressContent(command.Content);
                byte[] stateBuffer = this.SetStringToByteIndex(command.State);
                if (headerBuffer.Length <= 255 && stateBuffer.Length <= 255)
                {
                    byte[] headerLengthBuffer = new byte[1] { (byte)headerBuffer.Length };
                    // Content length gets four bytes because compressed JSON can exceed 255 bytes;
                    // like the index, it is stored negated.
                    byte[] contentLengthBuffer = BitConverter.GetBytes(-contentBuffer.Length);
                    byte[] stateLengthBuffer = new byte[1] { (byte)stateBuffer.Length };
                    // Example: header "abc" (3 bytes), 20 compressed content bytes and an empty
                    // state give 8 prefix bytes plus 3+20+0, so 31 bytes, filled below in that
                    // order with running offsets.
                    byte[] buffer = new byte[indexBuffer.Length + headerLengthBuffer.Length + contentLengthBuffer.Length + stateLengthBuffer.Length + headerBuffer.Length + contentBuffer.Length + stateBuffer.Length];
                    Array.Copy(indexBuffer, 0, buffer, 0, indexBuffer.Length);
                    Array.Copy(headerLengthBuffer, 0, buffer, indexBuffer.Length, headerLengthBuffer.Length);
                    Array.Copy(contentLengthBuffer, 0, buffer, indexBuffer.Length + headerLengthBuffer.Length, contentLengthBuffer.Length);
                    Array.Copy(stateLengthBuffer, 0, buffer, indexBuffer.Length + headerLengthBuffer.Length + contentLengthBuffer.Length, stateLengthBuffer.Length);
                    Array.Copy(headerBuffer, 0, buffer, indexBuffer.Length + headerLengthBuffer.Length + contentLengthBuffer.Length + stateLengthBuffer.Length, headerBuffer.Length);
                    Array.Copy(contentBuffer, 0, buffer, indexBuffer.Length + headerLengthBuffer.Length + contentLengthBuffer.Length + stateLengthBuffer.Length + headerBuffer.Length, contentBuffer.Length);
                    Array.Copy(stateBuffer, 0, buffer, indexBuffer.Length + headerLengthBuffer.Length + contentLengthBuffer.Length + stateLengthBuffer.Length + headerBuffer.Length + contentBuffer.Length, stateBuffer.Length);

                    return buffer;
                }
                else
                {
                    throw new Exception("设置数据长度不能超过255字节");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] SetJsonToZipCompressContent(object content)
        {
            if (content == null)
                return new byte[0];
            else
            {
                // The serializer is built from the runtime type, so content must be a type
                // DataContractJsonSerializer can handle, such as the [DataContract] classes in
                // ProtocolArgs.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(content.GetType());
                using (MemoryStream ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, content);
                    byte[] bytes = ms.ToArray();
                    using (MemoryStream cms = new MemoryStream())
                    {
                        GZipStream gs = new GZipStream(cms, CompressionMode.Compress);
                        gs.Write(bytes, 0, bytes.Length);
                        // Closing the gzip stream flushes the last compressed block and trailer;
                        // reading cms before this would give incomplete data, and ToArray still
                        // works on a closed MemoryStream.
                        gs.Close();
                        return cms.ToArray();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] SetStringToByteIndex(string value)
        {
            if (string.IsNullOrEmpty(value))
                return new byte[0];
            else
            {
                byte[] buffer = Encoding.UTF8.GetBytes(value);
                // Strings longer than 255 UTF-8 bytes keep only their first 255 bytes.
                if (buffer.Length > 255)
                {
                    byte[] bytes = new byte[255];
                    Array.Copy(buffer, 0, bytes, 0, bytes.Length);
                    return bytes;
                }
                else
                {
                    return buffer;
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GetProtocolElement(byte[] dataBuffer, int startIndex, int endIndex, ref CommandToken commandToken, ref int packetEnd)
        {
            // endIndex is one past the last usable byte; with fewer than 2 bytes available nothing
            // is read and false is returned so the caller can wait for more data.
            if (endIndex - startIndex >= 2)
            {
                short index = (short)(-BitConverter.ToInt16(dataBuffer, startIndex));
                if (index == 0)
                {
                    commandToken = new CommandToken()
                    {
                        Index = index
                    };
                    packetEnd = startIndex + 2;
                    return true;
                }
                else
                {
                    // A non-zero index needs the whole 8-byte prefix before the lengths can be
                    // read; with 2 to 7 bytes available the method falls through to false.
                    if (endIndex - startIndex >= 8)
                    {
                        byte headerBufferLength = dataBuffer[startIndex + 2];
                        int contentBufferLength = -BitConverter.ToInt32(dataBuffer, startIndex + 3);
                        byte stateBufferLength = dataBuffer[startIndex + 7];
                        // A negative decoded index or content length is treated as malformed data
                        // and throws, unlike a short buffer, which only returns false.
                        if (index >= 0 && contentBufferLength >= 0)
                        {
                            // Example: header length 3, content length 20 and state length 0 give
                            // 8+3+20+0 = 31 bytes, matching the encoder's output.
                            int packetLength = 8 + headerBufferLength + contentBufferLength + stateBufferLength;
                            if (endIndex - startIndex >= packetLength)
                            {
                                commandToken = new CommandToken()
                                {
                                    Index = index,
                                    Header = Encoding.UTF8.GetString(dataBuffer, startIndex + 8, headerBufferLength),
                                    Content = GetZipDecompressContent(dataBuffer, startIndex + 8 + headerBufferLength, contentBufferLength),
                                    State = Encoding.UTF8.GetString(dataBuffer, startIndex + 8 + headerBufferLength+ contentBufferLength, stateBufferLength)
                                };
                                packetEnd = startIndex + packetLength;
                                return true;
                            }
                        }
                        else
                        {
                            throw new Exception("协议数据不正确");
                        }
                    }
                }
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private object GetZipDecompressContent(byte[] bytes, int index, int count)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (MemoryStream cms = new MemoryStream(bytes, index, count))
                {
                    GZipStream gs = new GZipStream(cms, CompressionMode.Decompress);
                    gs.CopyTo(ms);
                    gs.Close();
                    // Content comes back as the decompressed JSON bytes rather than a deserialized
                    // object, so callers must deserialize it with the expected type.
                    return ms.ToArray();
                }
            }
        }
    }
}
