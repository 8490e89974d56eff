/*
 * Round-trips commands through the frame writer and reader. SeedProtocolParser turns a
 * CommandToken into bytes, and ReceiveProtocolParser collects bytes and hands back the commands
 * that are complete. The tests take a frame apart byte by byte and check the gzip-compressed JSON
 * content. They also cover the two-byte heartbeat, frames split across reads, and a frame with a
 * bad length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using elreTra.LotterySer;
using elreTra.ProtocolArgs;
using Xunit;

namespace ixdaDex.Tests
{
    /// <summary>
    /// The TCP frame of SerToken: SeedProtocolParser writes it, ReceiveProtocolParser reads it back.
    /// </summary>
    public class ProtocolTests
    {
        private static byte[] Frame(ECommandName name, string header, object content, string state)
        {
            return new SeedProtocolParser().ToSeedProtocol(new CommandToken { Index = (short)name, Header = header, Content = content, State = state });
        }

        /// <summary>
        /// The parser keeps unfinished bytes between calls, so a stream read in parts must go
        /// through one parser instance.
        /// </summary>
        private static List<CommandToken> Receive(ReceiveProtocolParser parser, byte[] buffer, int offset, int count)
        {
            parser.AddReceiveProtocolCache(buffer, offset, count);
            return parser.GetReveiveProtocolPack();
        }

        [Fact]
        public void CommandIsFramedAndReadBackWithGzippedJsonHeaderAndState()
        {
            var items = new List<LotteryItem> { new LotteryItem { Expect = "20240101001", OpenCode = "1,2,3,4,5", OpenTime = "2024-01-01 00:10:00" } };
            byte[] frame = Frame(ECommandName.GetLotteryNewest, "U1", items, "s1");

            // -Index, header length, -content length, state length, then header, content, state.
            int contentLength = -BitConverter.ToInt32(frame, 3);
            Assert.Equal(-(short)ECommandName.GetLotteryNewest, BitConverter.ToInt16(frame, 0));
            // Bytes 2 and 7 hold the header and state lengths, 2 each for "U1" and "s1".
            Assert.Equal(new byte[] { 2, 2 }, new[] { frame[2], frame[7] });
            // The frame is eight fixed bytes followed by header, content and state, with nothing
            // after them.
            Assert.Equal(8 + 2 + contentLength + 2, frame.Length);
            Assert.Equal("U1", Encoding.UTF8.GetString(frame, 8, 2));
            Assert.Equal("s1", Encoding.UTF8.GetString(frame, 10 + contentLength, 2));
            // The content is gzip-compressed JSON of the LotteryItem list.
            using (var gzip = new GZipStream(new MemoryStream(frame, 10, contentLength), CompressionMode.Decompress))
            using (var json = new StreamReader(gzip))
            {
                Assert.Contains("\"Expect\":\"20240101001\"", json.ReadToEnd());
            }

            var command = Receive(new ReceiveProtocolParser(), frame, 0, frame.Length).Single();
            Assert.Equal((short)ECommandName.GetLotteryNewest, command.Index);
            Assert.Equal("U1", command.Header);
            Assert.Equal("s1", command.State);
            // The reader hands back Content as a byte[] of plain JSON; it is deserialized here
            // without unzipping.
            var read = (List<LotteryItem>)new DataContractJsonSerializer(typeof(List<LotteryItem>)).ReadObject(new MemoryStream((byte[])command.Content));
            Assert.Equal("1,2,3,4,5", read.Single().OpenCode);
        }

        [Fact]
        public void HeartbeatIndex0IsATwoByteFrame()
        {
            byte[] frame = Frame(ECommandName.HeartConnect, "U1", "ignored", "s1");
            // Index 0 writes only the two zero bytes; header, content and state are not sent.
            Assert.Equal(new byte[] { 0, 0 }, frame);

            var command = Receive(new ReceiveProtocolParser(), frame, 0, frame.Length).Single();
            Assert.Equal(0, command.Index);
            // A heartbeat therefore reads back with Header and Content null.
            Assert.Null(command.Header);
            Assert.Null(command.Content);
        }

        [Fact]
        public void FrameSplitAcrossTwoReadsIsKeptUntilComplete()
        {
            byte[] first = Frame(ECommandName.GetLotteryCache, "", "game", "a");
            byte[] second = Frame(ECommandName.ReportAppInfo, "", true, "b");
            byte[] third = Frame(ECommandName.UserLoading, "", "pc", "c");
            byte[] stream = first.Concat(second).Concat(third).ToArray();
            // The cut leaves the first frame whole and only 5 bytes of the second, fewer than its
            // 8 fixed bytes.
            int cut = first.Length + 5;
            var parser = new ReceiveProtocolParser();

            // Only the complete first frame comes back; the 5 extra bytes wait in the parser.
            Assert.Equal(new[] { "a" }, Receive(parser, stream, 0, cut).Select(a => a.State));

            // The rest completes the second frame and brings a third; one batch comes back in ascending Index order.
            Assert.Equal(new[] { "c", "b" }, Receive(parser, stream, cut, stream.Length - cut).Select(a => a.State));
        }

        [Fact]
        public void FrameWithNegativeContentLengthIsRejected()
        {
            byte[] frame = Frame(ECommandName.GetLotteryCache, "", "game", "");
            // Writes a positive 5 where the writer stores the negated length, so the reader sees a
            // content length of −5.
            BitConverter.GetBytes(5).CopyTo(frame, 3);

            // The reader throws a plain Exception with this message instead of returning any
            // commands.
            var ex = Assert.Throws<Exception>(() => Receive(new ReceiveProtocolParser(), frame, 0, frame.Length));
            Assert.Equal("协议数据不正确", ex.Message);
        }
    }
}
