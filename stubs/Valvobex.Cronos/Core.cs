// Stand-in for the maker's imaging SDK; not the real library.
using System;
using System.Drawing;
using System.IO;
using Valvobex.Cronos.IR;
using Valvobex.Cronos.IR.Formats;

namespace Valvobex.Cronos
{
    /// <summary>Units of distance. Callers name the same unit in singular or plural.</summary>
    public enum DistanceUnit { Meter, Meters = Meter, Foot }

    /// <summary>What kind of image a file holds.</summary>
    public enum IRType { Unknown, NoIR, JpegExif, Radiometric }

    /// <summary>Reads and writes the stand-in's IR files (see JpegSegment for the layout).</summary>
    public static class IRIO
    {
        public static void Open(string fileName, IRImage image)
        {
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                Open(stream, image);
        }

        /// <summary>Reads an IR image; a file without IR data throws.</summary>
        public static void Open(Stream stream, IRImage image)
        {
            ImageFormat format;
            Open(stream, image, out format);
            if (format.FormatType != IRType.Radiometric)
                throw new InvalidDataException("The file holds no IR image");
        }

        /// <summary>Reads the image and tells its kind: a plain JPEG is JpegExif and leaves the image as it was.</summary>
        public static int Open(Stream stream, IRImage image, out ImageFormat format)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            byte[] bytes = buffer.ToArray();
            bool isJpeg = bytes.Length > 2 && bytes[0] == 0xFF && bytes[1] == 0xD8;
            bool isIR = isJpeg && image.Load(bytes, 0, bytes.Length);
            format = new ImageFormat(isIR ? IRType.Radiometric : isJpeg ? IRType.JpegExif : IRType.Unknown);
            return 0;
        }

        /// <summary>
        /// Writes the image: the picture (the colourised thermal image when none is given) as a
        /// JPEG that carries the image's data.
        /// </summary>
        public static void Save(Stream stream, IRImage image, JpegFFFFormat format, System.Drawing.Image picture)
        {
            image.Save(stream, picture as Bitmap ?? (picture != null ? new Bitmap(picture) : null));
        }
    }
}

namespace Valvobex.Cronos.Diagnostics.Log
{
    public static class Extensions
    {
        /// <summary>Replaces each %NAME% with the value of that environment variable.</summary>
        public static string ExpandEnvironmentVariables(this string text)
        {
            return Environment.ExpandEnvironmentVariables(text);
        }
    }
}
