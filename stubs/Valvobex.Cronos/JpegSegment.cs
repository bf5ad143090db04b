// Stand-in for the maker's imaging SDK; not the real library.
// The stand-in keeps an image's metadata in the JPEG itself: APP9 segments that start with
// "VALVOBEX\0", holding UTF-8 lines "key=value". A long text runs on over several segments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Valvobex.Cronos
{
    internal static class JpegSegment
    {
        private const byte Marker = 0xE9;
        private static readonly byte[] Id = Encoding.ASCII.GetBytes("VALVOBEX\0");
        private const int MaxChunk = 65000;

        /// <summary>The key/value pairs of the file, empty when it holds none.</summary>
        public static Dictionary<string, string> Read(string fileName)
        {
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return Read(stream);
        }

        public static Dictionary<string, string> Read(Stream stream)
        {
            // A character may lie across two segments, so the text is decoded from all of them at once.
            byte[] payload = Segments(ReadAll(stream)).Where(s => s.IsOurs).SelectMany(s => s.Payload).ToArray();
            return Parse(Encoding.UTF8.GetString(payload));
        }

        internal static Dictionary<string, string> Parse(string text)
        {
            var values = new Dictionary<string, string>();
            foreach (string line in text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    values[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
            return values;
        }

        /// <summary>Replaces the file's key/value pairs, leaving the picture and other segments as they are.</summary>
        public static void Write(string fileName, IDictionary<string, string> values)
        {
            byte[] jpeg = File.ReadAllBytes(fileName);
            File.WriteAllBytes(fileName, Embed(jpeg, values));
        }

        public static byte[] Embed(byte[] jpeg, IDictionary<string, string> values)
        {
            if (jpeg.Length < 4 || jpeg[0] != 0xFF || jpeg[1] != 0xD8)
                throw new InvalidDataException("Not a JPEG file");
            byte[] text = Encoding.UTF8.GetBytes(string.Join("\n", values.Select(v => v.Key + "=" + v.Value.Replace("\n", " "))));
            var output = new MemoryStream();
            output.Write(jpeg, 0, 2);
            for (int offset = 0; offset < text.Length; offset += MaxChunk)
            {
                int count = Math.Min(MaxChunk, text.Length - offset);
                int length = 2 + Id.Length + count;
                output.WriteByte(0xFF);
                output.WriteByte(Marker);
                output.WriteByte((byte)(length >> 8));
                output.WriteByte((byte)length);
                output.Write(Id, 0, Id.Length);
                output.Write(text, offset, count);
            }
            int rest = 2;
            foreach (Segment segment in Segments(jpeg))
            {
                if (!segment.IsOurs)
                    output.Write(jpeg, segment.Start, segment.End - segment.Start);
                rest = segment.End;
            }
            output.Write(jpeg, rest, jpeg.Length - rest);
            return output.ToArray();
        }

        private static byte[] ReadAll(Stream stream)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            return buffer.ToArray();
        }

        private struct Segment
        {
            public int Start, End;
            public bool IsOurs;
            public byte[] Payload;
        }

        /// <summary>The marker segments between the start of image and the start of scan.</summary>
        private static IEnumerable<Segment> Segments(byte[] jpeg)
        {
            int pos = 2;
            while (pos + 4 <= jpeg.Length && jpeg[pos] == 0xFF)
            {
                byte marker = jpeg[pos + 1];
                if (marker == 0xDA || marker == 0xD9)
                    yield break;
                int length = (jpeg[pos + 2] << 8) | jpeg[pos + 3];
                int end = Math.Min(pos + 2 + length, jpeg.Length);
                bool ours = marker == Marker && length >= 2 + Id.Length && jpeg.Skip(pos + 4).Take(Id.Length).SequenceEqual(Id);
                yield return new Segment
                {
                    Start = pos,
                    End = end,
                    IsOurs = ours,
                    Payload = ours ? jpeg.Skip(pos + 4 + Id.Length).Take(end - pos - 4 - Id.Length).ToArray() : null,
                };
                pos = end;
            }
        }
    }
}
