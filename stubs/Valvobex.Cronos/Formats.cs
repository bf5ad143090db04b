// Stand-in for the maker's imaging SDK; not the real library.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Valvobex.Cronos.IR;

namespace Valvobex.Cronos.IR
{
    /// <summary>How signal values are spread over the palette. Several names stand for one way.</summary>
    public enum ColorDistribution
    {
        HistogramEqualization, SignalLinear, TemperatureLinear, DigitalDetailEnhancement,
        Equalization = HistogramEqualization, LinearSignal = SignalLinear,
        LinearTemperature = TemperatureLinear, Temperature = TemperatureLinear, DDE = DigitalDetailEnhancement,
    }
}

namespace Valvobex.Cronos.IR.Formats
{
    public enum PixelFormat { BW12, BW14, ARGB32 }
    /// <summary>How the visual picture is fused into the thermal one. Several names stand for one mode.</summary>
    public enum FusionMode
    {
        None, Thermal, Visible, HighContrast, MSX, Fusion, PanAndZoom,
        MSXMode = MSX, MsxInside = MSX, MspInside = HighContrast,
    }

    /// <summary>A picture in memory: its size and its pixels.</summary>
    public interface IPixels
    {
        int Width { get; }
        int Height { get; }
        int Stride { get; }
        IntPtr PixelData { get; }
        PixelFormat PixelFormat { get; }
    }

    /// <summary>The thermal frame of an image: 14-bit signal values, one per pixel.</summary>
    public interface IFrame : IPixels
    {
        void LockWrite();
        void UnlockWrite();
        XElement MetaData();
    }

    public interface IScale
    {
        ColorDistribution ColorDistribution { get; set; }
    }

    public interface IFusion
    {
        bool IsValid { get; }
        FusionMode Mode { get; set; }
    }

    public interface ISketch
    {
        bool Enabled { get; set; }
        System.Drawing.Image Sketch { get; }
    }

    /// <summary>An image file's format: its frame, and how it is read and written.</summary>
    public interface IFormat : IDisposable
    {
        string Identity { get; }
        IFrame Frame { get; }
        bool Load(byte[] buffer, int offset, int count);
        void Save(Stream stream, Bitmap picture);
    }

    /// <summary>A reader of one kind of image file.</summary>
    public interface IFormatPlugin
    {
        string Identity { get; }
        /// <summary>"identity;IR;kind" for an IR file it reads, "identity;Photo;kind" for a plain image, else null.</summary>
        string IdentifyFormat(Stream stream);
        IFormat Create();
    }

    /// <summary>The kind of file an image was read from.</summary>
    public class ImageFormat
    {
        public ImageFormat(IRType formatType) { FormatType = formatType; }
        public IRType FormatType { get; private set; }
    }

    /// <summary>The stand-in's IR file: a JPEG that carries the thermal data.</summary>
    public class JpegFFFFormat : IRImage
    {
    }

    /// <summary>Names of the metadata that frames describe themselves with.</summary>
    public static class XNames
    {
        public static readonly XName SourceInfoXName = "SourceInfo";
        public static readonly XName ZoomActiveAttributeXName = "ZoomActive";
        public static readonly XName ZoomFactorAttributeXName = "ZoomFactor";
        public static readonly XName PanXAttributeXName = "PanX";
        public static readonly XName PanYAttributeXName = "PanY";
        public static readonly XName ZoomRotateAttributeXName = "ZoomRotate";
    }

    /// <summary>Creates the format that reads a file.</summary>
    public class FormatFactory
    {
        public const string JpegIdentity = "JpegFFF";
        private static readonly FormatFactory instance = new FormatFactory();

        private FormatFactory()
        {
            FormatPlugins = new List<IFormatPlugin> { new JpegFFFPlugin() };
        }

        public static FormatFactory Instance => instance;

        public List<IFormatPlugin> FormatPlugins { get; private set; }

        /// <summary>The stand-in's formats are built in; there is nothing to load from a folder.</summary>
        public void InitFormatPlugins()
        {
        }

        public void InitFormatPlugins(string folder)
        {
        }

        /// <summary>The identity of the format that reads the stream, or null.</summary>
        public string Identify(Stream stream)
        {
            long position = stream.Position;
            foreach (IFormatPlugin plugin in FormatPlugins)
            {
                string identification = plugin.IdentifyFormat(stream);
                stream.Position = position;
                if (identification != null)
                    return plugin.Identity;
            }
            return null;
        }

        public IFormat CreateFormat(string identity)
        {
            foreach (IFormatPlugin plugin in FormatPlugins)
                if (plugin.Identity == identity)
                    return plugin.Create();
            throw new NotSupportedException("No format " + identity);
        }

        /// <summary>Reads the stream into the format that can read it.</summary>
        public IFormat Create(Stream stream)
        {
            IFormat format = CreateFormat(Identify(stream));
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            format.Load(buffer.ToArray(), 0, (int)buffer.Length);
            return format;
        }

        private class JpegFFFPlugin : IFormatPlugin
        {
            public string Identity => JpegIdentity;
            public IFormat Create() => new JpegFFFFormat();

            public string IdentifyFormat(Stream stream)
            {
                var header = new byte[2];
                if (stream.Read(header, 0, 2) != 2 || header[0] != 0xFF || header[1] != 0xD8)
                    return null;
                stream.Position -= 2;
                bool ir = JpegSegment.Read(stream).ContainsKey("Signal");
                return Identity + (ir ? ";IR;Radiometric" : ";Photo;Jpeg");
            }
        }
    }

    /// <summary>Pixels of any format held in managed memory, pinned for PixelData.</summary>
    public class PixelBuffer : IPixels, IDisposable
    {
        private GCHandle _handle;

        public PixelBuffer(int width, int height, PixelFormat format)
        {
            Width = width;
            Height = height;
            PixelFormat = format;
            Stride = format == PixelFormat.ARGB32 ? width * 4 : width * 2;
            Data = new byte[Stride * height];
            _handle = GCHandle.Alloc(Data, GCHandleType.Pinned);
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int Stride { get; private set; }
        public PixelFormat PixelFormat { get; private set; }
        public byte[] Data { get; private set; }
        public IntPtr PixelData => _handle.AddrOfPinnedObject();

        /// <summary>The pixels of an ARGB32 buffer as a bitmap of their own.</summary>
        public Bitmap ToBitmap()
        {
            var bitmap = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            var data = bitmap.LockBits(new Rectangle(0, 0, Width, Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);
            for (int y = 0; y < Height; y++)
                Marshal.Copy(Data, y * Stride, data.Scan0 + y * data.Stride, Width * 4);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        public static PixelBuffer FromBitmap(Bitmap bitmap)
        {
            var buffer = new PixelBuffer(bitmap.Width, bitmap.Height, PixelFormat.ARGB32);
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            for (int y = 0; y < bitmap.Height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, buffer.Data, y * buffer.Stride, bitmap.Width * 4);
            bitmap.UnlockBits(data);
            return buffer;
        }

        public void Dispose()
        {
            if (_handle.IsAllocated)
                _handle.Free();
        }
    }
}

namespace Valvobex.Cronos.Format.Interfaces
{
    /// <summary>Holds the namespace that callers import; the interfaces live in IR.Formats.</summary>
    internal static class NamespaceHolder
    {
    }
}
