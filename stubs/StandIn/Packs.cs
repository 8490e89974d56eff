// Stand-in for the program's server (see README.md): the gzip'd BinaryFormatter ArrayLists of elreTra's
// Zip* types (advert packs with generated PNGs or UTF-8 text, the TCP address list, the update pack).
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace StandIn
{
    public static partial class Server
    {
        static List<byte[]> _packs;
        static byte[] _ipPack, _upPack;

        static void BuildPacks()
        {
            _packs = D.Adverts.Select((slot, slotIndex) => Pack(slot.Items.Select((a, i) => new ZipImgInfo
            {
                Guid = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(slotIndex + "|" + a.Name))).ToString(),
                FileName = a.Name + (a.Text != null ? ".txt" : ".png"),
                FileUri = Base + "page/adv" + slotIndex + "-" + i,
                FileBuffer = a.Text != null ? Encoding.UTF8.GetBytes(a.Text) : Png(slot.W, slot.H, a.Name),
                CloseSpan = a.Close,
                NextSpan = a.Next
            }))).ToList();
            _ipPack = Pack(new[] { new ZipIpInfo { ID = 1, IP = "127.0.0.1", Port = _tcpPort, IsUse = true } });
            _upPack = Pack(D.UpdateFiles.Select(f => new ZipFileInfo
            {
                FileName = f.Key,
                FileBuffer = Encoding.UTF8.GetBytes(f.Value),
                FileMd5 = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(f.Value))),
                FileVersion = D.Up
            }));
        }

        static byte[] Pack(IEnumerable<object> items)
        {
            var ms = new MemoryStream();
            using (var gz = new GZipStream(ms, CompressionLevel.Optimal, true))
                new BinaryFormatter { Binder = new ElreTraBinder() }.Serialize(gz, new ArrayList(items.ToList()));
            return ms.ToArray();
        }

        /// <summary>
        /// Writes the Zip* types under assembly "elreTra", where the client looks them up
        /// </summary>
        class ElreTraBinder : SerializationBinder
        {
            public override void BindToName(Type type, out string assemblyName, out string typeName)
            {
                bool own = type.Assembly == typeof(ElreTraBinder).Assembly;
                assemblyName = own ? "elreTra" : null;
                typeName = own ? type.FullName : null;
            }

            public override Type BindToType(string assemblyName, string typeName) => throw new NotSupportedException();
        }

        /// <summary>
        /// A w×h RGB PNG: stripes in two colours taken from the name's hash
        /// </summary>
        static byte[] Png(int w, int h, string name)
        {
            var colours = MD5.HashData(Encoding.UTF8.GetBytes(name));
            var raw = new MemoryStream();
            for (int y = 0; y < h; y++)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++) raw.Write(colours, (x + y) / 8 % 2 * 3, 3);
            }
            var compressed = new MemoryStream();
            using (var zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true)) raw.WriteTo(zlib);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(ihdr, w);
            BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), h);
            ihdr[8] = 8;
            ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var typeAndData = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (var b in typeAndData)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            var word = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(word, data.Length);
            png.Write(word);
            png.Write(typeAndData);
            BinaryPrimitives.WriteUInt32BigEndian(word, ~crc);
            png.Write(word);
        }
    }
}
