// Stand-in for the maker's imaging SDK; not the real library.
// An IR image: a frame of 14-bit signal values, where signal s is an apparent (black body)
// temperature of 200 K + s * 0.05 K, and the object parameters that turn it into object
// temperatures: T_obj^4 = (T_app^4 - (1 - e) * T_refl^4) / e.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using Valvobex.Cronos.IR.Alarms;
using Valvobex.Cronos.IR.Formats;
using Valvobex.Cronos.IR.Measurements;
using Valvobex.Cronos.Metadata;

namespace Valvobex.Cronos.IR
{
    public enum TemperatureUnit { Celsius, Fahrenheit, Kelvin }

    /// <summary>Converts between Kelvin and the unit the image is shown in.</summary>
    public class TemperatureConverter
    {
        public TemperatureUnit Unit { get; set; }

        public double CurrentFromKelvin(double kelvin)
        {
            switch (Unit)
            {
                case TemperatureUnit.Fahrenheit: return (kelvin - 273.15) * 9 / 5 + 32;
                case TemperatureUnit.Kelvin: return kelvin;
                default: return kelvin - 273.15;
            }
        }

        public double KelvinFromCurrent(double value)
        {
            switch (Unit)
            {
                case TemperatureUnit.Fahrenheit: return (value - 32) * 5 / 9 + 273.15;
                case TemperatureUnit.Kelvin: return value;
                default: return value + 273.15;
            }
        }
    }

    /// <summary>A temperature in the image's current unit.</summary>
    public class MeasuredValue
    {
        public MeasuredValue(double value) { Value = value; }
        public double Value { get; private set; }
    }

    public class Range
    {
        public Range(double min, double max) { Min = min; Max = max; }
        public double Min { get; private set; }
        public double Max { get; private set; }
    }

    /// <summary>The ranges the object parameters may take, in the image's current units.</summary>
    public class Limits
    {
        private readonly IRImage _image;
        internal Limits(IRImage image) { _image = image; }
        public Range Emissivity => new Range(0.01, 1.0);
        public Range ReflectedTemperature => Temperatures(-60, 2000);
        public Range AtmosphericTemperature => Temperatures(-60, 150);
        public Range Distance => _image.DistanceUnit == DistanceUnit.Foot ? new Range(0.66, 32808) : new Range(0.2, 10000);
        private Range Temperatures(double minC, double maxC) =>
            new Range(_image.Temperature.CurrentFromKelvin(minC + 273.15), _image.Temperature.CurrentFromKelvin(maxC + 273.15));
    }

    /// <summary>The colours the image is shown in.</summary>
    public class Palette
    {
        public string PaletteIdentifier { get; set; } = "Iron";
        /// <summary>Hot shown dark and cold shown bright.</summary>
        public bool Inverted { get; set; }
    }

    /// <summary>The thermal image fused with the visual picture the camera took with it.</summary>
    public class ImageFusion
    {
        private readonly IRImage _image;
        internal ImageFusion(IRImage image) { _image = image; }
        public bool Valid => _image.Frame.IsValid;
        public Bitmap Image() => ((Formats.PixelBuffer)Filter.Colorization.Fuse(_image.Frame, _image.Frame.Mode != FusionMode.Fusion)).ToBitmap();
    }

    public class CameraInformation
    {
        public string Model { get; set; } = string.Empty;
        public string Lens { get; set; } = string.Empty;
        public string Filter { get; set; } = string.Empty;
        public string SerialNumber { get; set; } = string.Empty;
    }

    public class TextAnnotation
    {
        public TextAnnotation(string label, string value) { Label = label; Value = value; }
        public string Label { get; set; }
        public string Value { get; set; }
    }

    /// <summary>A spoken comment: a WAV file kept in the image.</summary>
    public class VoiceAnnotation
    {
        internal byte[] Wave { get; set; }
        public bool HasVoiceAnnotation => Wave != null && Wave.Length > 0;

        public void Save(Stream stream)
        {
            if (HasVoiceAnnotation)
                stream.Write(Wave, 0, Wave.Length);
        }

        public void Load(Stream stream)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            Wave = buffer.ToArray();
        }
    }

    public class Annotations
    {
        public List<TextAnnotation> TextAnnotations { get; } = new List<TextAnnotation>();
        public VoiceAnnotation VoiceAnnotation { get; } = new VoiceAnnotation();
    }

    public class AlarmCollection
    {
        public List<Alarm> AlarmList { get; } = new List<Alarm>();
    }

    public class ExternalSensorCollection
    {
        public List<ExternalSensor> ExternalSensorList { get; } = new List<ExternalSensor>();
    }

    /// <summary>The thermal frame: signal values, with how they are to be coloured.</summary>
    public class IRFrame : IFrame, IScale, IFusion, ISketch
    {
        private GCHandle _handle;

        internal IRFrame(IRImage owner, int width, int height)
        {
            Owner = owner;
            Resize(width, height, new ushort[width * height]);
        }

        public IRImage Owner { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int Stride => Width * 2;
        public Formats.PixelFormat PixelFormat => Formats.PixelFormat.BW14;
        public IntPtr PixelData => _handle.AddrOfPinnedObject();
        public ushort[] Signal { get; private set; }
        public ColorDistribution ColorDistribution { get; set; } = ColorDistribution.HistogramEqualization;
        public FusionMode Mode { get; set; }
        public bool IsValid => Mode != FusionMode.None && Owner.JpegImage != null;
        public bool Enabled { get; set; } = true;
        public System.Drawing.Image Sketch { get; internal set; }

        /// <summary>The signal of a pixel, or the apparent temperature in Kelvin through Kelvin.</summary>
        public ushort this[int x, int y]
        {
            get { return Signal[y * Width + x]; }
            set { Signal[y * Width + x] = value; }
        }

        public static double KelvinOfSignal(int signal) => 200.0 + signal * 0.05;
        public static ushort SignalOfKelvin(double kelvin) => (ushort)Math.Max(0, Math.Min(16383, Math.Round((kelvin - 200.0) / 0.05)));

        public void LockWrite() => Monitor.Enter(this);
        public void UnlockWrite() => Monitor.Exit(this);

        /// <summary>The frame's description; the stand-in's frames are never zoomed.</summary>
        public XElement MetaData()
        {
            return new XElement("MetaData", new XElement(XNames.SourceInfoXName,
                new XAttribute(XNames.ZoomActiveAttributeXName, "false"),
                new XAttribute("Width", Width), new XAttribute("Height", Height)));
        }

        internal void Resize(int width, int height, ushort[] signal)
        {
            if (_handle.IsAllocated)
                _handle.Free();
            Width = width;
            Height = height;
            Signal = signal;
            _handle = GCHandle.Alloc(Signal, GCHandleType.Pinned);
        }
    }

    /// <summary>An IR image with its object parameters, measurements and annotations.</summary>
    public class IRImage : IFormat
    {
        private double _reflectedKelvin = 293.15;
        private double _atmosphericKelvin = 293.15;
        private double _distanceMeters = 1.0;
        private Dictionary<string, string> _other = new Dictionary<string, string>();

        public IRImage()
        {
            Frame = new IRFrame(this, 0, 0);
            Limits = new Limits(this);
            Measurement = new Measurement(this);
        }

        /// <summary>A new image of the given size, every pixel at the given apparent temperature.</summary>
        public IRImage(int width, int height, double kelvin) : this()
        {
            Frame.Resize(width, height, Enumerable.Repeat(IRFrame.SignalOfKelvin(kelvin), width * height).ToArray());
        }

        public string Identity => FormatFactory.JpegIdentity;
        public IRFrame Frame { get; private set; }
        IFrame IFormat.Frame => Frame;
        public TemperatureConverter Temperature { get; } = new TemperatureConverter();
        public DistanceUnit DistanceUnit { get; set; }
        public Limits Limits { get; private set; }
        public CameraInformation CameraInformation { get; private set; } = new CameraInformation();
        public Annotations Annotations { get; private set; } = new Annotations();
        public Measurement Measurement { get; private set; }
        public AlarmCollection Alarms { get; private set; } = new AlarmCollection();
        public ExternalSensorCollection ExternalSensors { get; private set; } = new ExternalSensorCollection();
        public Palette Palette { get; } = new Palette();
        public ImageFusion ImageFusion => new ImageFusion(this);
        public string Description { get; set; } = string.Empty;
        public DateTime DateTime { get; set; } = DateTime.Now;
        public double Emissivity { get; set; } = 0.95;
        public double RelativeHumidity { get; set; } = 0.5;
        /// <summary>The visual picture the file carries.</summary>
        public System.Drawing.Image JpegImage { get; private set; }

        public double ReflectedTemperature
        {
            get { return Temperature.CurrentFromKelvin(_reflectedKelvin); }
            set { _reflectedKelvin = Temperature.KelvinFromCurrent(value); }
        }

        public double AtmosphericTemperature
        {
            get { return Temperature.CurrentFromKelvin(_atmosphericKelvin); }
            set { _atmosphericKelvin = Temperature.KelvinFromCurrent(value); }
        }

        public double Distance
        {
            get { return DistanceUnit == DistanceUnit.Foot ? _distanceMeters / 0.3048 : _distanceMeters; }
            set { _distanceMeters = DistanceUnit == DistanceUnit.Foot ? value * 0.3048 : value; }
        }

        /// <summary>The object temperature of a pixel, in Kelvin.</summary>
        public double ObjectKelvin(int x, int y)
        {
            double apparent = IRFrame.KelvinOfSignal(Frame[x, y]);
            double e = Math.Max(0.01, Math.Min(1.0, Emissivity));
            double radiance = (Math.Pow(apparent, 4) - (1 - e) * Math.Pow(_reflectedKelvin, 4)) / e;
            return radiance > 0 ? Math.Pow(radiance, 0.25) : apparent;
        }

        internal MeasuredValue Current(double kelvin) => new MeasuredValue(Temperature.CurrentFromKelvin(kelvin));

        internal IEnumerable<double> ObjectKelvins(IEnumerable<Point> points) =>
            points.Where(p => p.X >= 0 && p.Y >= 0 && p.X < Frame.Width && p.Y < Frame.Height).Select(p => ObjectKelvin(p.X, p.Y));

        private IEnumerable<Point> AllPixels() =>
            Enumerable.Range(0, Frame.Height).SelectMany(y => Enumerable.Range(0, Frame.Width).Select(x => new Point(x, y)));

        public MeasuredValue Min => Current(ObjectKelvins(AllPixels()).DefaultIfEmpty(0).Min());
        public MeasuredValue Max => Current(ObjectKelvins(AllPixels()).DefaultIfEmpty(0).Max());

        /// <summary>The frame coloured with the image's palette and colour distribution.</summary>
        public Bitmap Image() => Filter.Colorization.Colorize(Frame, Filter.Colorization.ScaleOf(Frame.ColorDistribution));

        public void Dispose()
        {
        }

        /// <summary>Reads a file's bytes; false when they hold no IR image.</summary>
        public bool Load(byte[] buffer, int offset, int count)
        {
            var bytes = new byte[count];
            Array.Copy(buffer, offset, bytes, 0, count);
            Dictionary<string, string> values = JpegSegment.Read(new MemoryStream(bytes));
            if (!values.ContainsKey("Signal"))
                return false;
            JpegImage = System.Drawing.Image.FromStream(new MemoryStream(bytes));
            IRFile.Read(this, values);
            return true;
        }

        /// <summary>Writes the image as a JPEG of the picture (or of the colourised frame) carrying its data.</summary>
        public void Save(Stream stream, Bitmap picture)
        {
            Bitmap shown = picture ?? Filter.Colorization.Colorize(Frame, Filter.Colorization.Scale.Signal);
            var jpeg = new MemoryStream();
            shown.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
            byte[] bytes = JpegSegment.Embed(jpeg.ToArray(), IRFile.Write(this));
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Values of the file that the image doesn't use itself (group, stitching), kept as read.</summary>
        internal Dictionary<string, string> Other
        {
            get { return _other; }
            set { _other = value; }
        }

        internal double ReflectedKelvin { get { return _reflectedKelvin; } set { _reflectedKelvin = value; } }
        internal double AtmosphericKelvin { get { return _atmosphericKelvin; } set { _atmosphericKelvin = value; } }
        internal double DistanceMeters { get { return _distanceMeters; } set { _distanceMeters = value; } }
    }
}
