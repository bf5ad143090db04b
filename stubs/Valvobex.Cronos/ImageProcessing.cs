// Stand-in for the maker's imaging SDK; not the real library.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Valvobex.Cronos.Filter;
using Valvobex.Cronos.IR;
using Valvobex.Cronos.IR.Formats;

namespace Valvobex.Cronos.ImageProcessing
{
    public enum RegistrationMethod { Deterministic, Pairwise }
    public enum Blending { SuperResolution }

    /// <summary>Filters run one after the other; the last one's picture is the result.</summary>
    public class Pipeline
    {
        private readonly List<ImageFilter> _filters = new List<ImageFilter>();
        private IPixels _result;

        public void Add(ImageFilter filter) => _filters.Add(filter);

        public void Run(ref IFrame frame, IFrame input)
        {
            IPixels current = input;
            foreach (ImageFilter filter in _filters)
                current = filter.Update(ref frame, current);
            _result = current;
        }

        /// <summary>The result as a bitmap; a frame left uncoloured is shown signal-linear.</summary>
        public Bitmap GetImage()
        {
            var buffer = _result as PixelBuffer;
            if (buffer != null)
                return buffer.ToBitmap();
            return _result is IFrame ? Colorization.Colorize((IFrame)_result, Colorization.Scale.Signal) : null;
        }
    }

    /// <summary>An image file opened for processing.</summary>
    public class ImageHolder : IDisposable
    {
        public ImageHolder(string fileName)
        {
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                Format = FormatFactory.Instance.Create(stream);
        }

        public ImageHolder(IFormat format) { Format = format; }

        public IFormat Format { get; private set; }
        public IFrame Frame => Format.Frame;

        public void Dispose() => Format.Dispose();
    }

    /// <summary>
    /// An image with what a panorama needs of it: where the camera placed it (the file's
    /// "StitchPosition" x,y and "StitchSequence"), and its group.
    /// </summary>
    public class ImageData
    {
        public ImageData(IFormat format)
        {
            Format = format;
            var image = format as IRImage;
            string text;
            if (image != null && image.Other.TryGetValue("StitchPosition", out text))
            {
                string[] xy = text.Split(',');
                X = int.Parse(xy[0], CultureInfo.InvariantCulture);
                Y = int.Parse(xy[1], CultureInfo.InvariantCulture);
                HasPanoramaInfo = true;
            }
            if (image != null && image.Other.TryGetValue("StitchSequence", out text))
                SequenceId = int.Parse(text, CultureInfo.InvariantCulture);
            GroupId = image != null && image.Other.TryGetValue(Metadata.Association.Exif.GroupKey, out text) ? text : Guid.Empty.ToString();
        }

        public IFormat Format { get; private set; }
        public IPixels Pixels => Format.Frame;
        public bool HasPanoramaInfo { get; private set; }
        public string GroupId { get; private set; }
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public int SequenceId { get; private set; }
    }

    /// <summary>
    /// Joins images into one: registration places each image (by its stored position, else side
    /// by side in the order given); the panorama averages the signal where images overlap.
    /// </summary>
    public class Panorama
    {
        private readonly List<List<ImageData>> _groups = new List<List<ImageData>>();

        public RegistrationMethod RegistrationAlgorithm { get; set; }
        public Blending BlendingAlgorithm { get; set; }
        /// <summary>Where each image of the last panorama lies in it.</summary>
        public List<Rectangle> Roi { get; } = new List<Rectangle>();

        /// <summary>Places the images and returns the number of groups found.</summary>
        public int RegisterImages(List<ImageData> images)
        {
            _groups.Clear();
            if (RegistrationAlgorithm == RegistrationMethod.Deterministic && images.All(i => i.HasPanoramaInfo))
            {
                _groups.AddRange(images.GroupBy(i => i.GroupId).Select(g => g.OrderBy(i => i.SequenceId).ToList()));
            }
            else
            {
                int x = 0;
                foreach (ImageData image in images)
                {
                    image.X = x;
                    image.Y = 0;
                    x += image.Pixels.Width;
                }
                _groups.Add(images.ToList());
            }
            return _groups.Count;
        }

        public List<ImageData> GetImageGroup(int index) => _groups[index];

        public void CreatePanorama(int index, IFormat target)
        {
            List<ImageData> group = _groups[index];
            int left = group.Min(i => i.X), top = group.Min(i => i.Y);
            int width = group.Max(i => i.X + i.Pixels.Width) - left, height = group.Max(i => i.Y + i.Pixels.Height) - top;
            var sums = new double[width * height];
            var counts = new int[width * height];
            Roi.Clear();
            foreach (ImageData image in group)
            {
                var frame = (IRFrame)image.Format.Frame;
                Roi.Add(new Rectangle(image.X - left, image.Y - top, frame.Width, frame.Height));
                for (int y = 0; y < frame.Height; y++)
                    for (int x = 0; x < frame.Width; x++)
                    {
                        int at = (image.Y - top + y) * width + image.X - left + x;
                        sums[at] += frame[x, y];
                        counts[at]++;
                    }
            }
            var mosaic = (IRFrame)target.Frame;
            mosaic.Resize(width, height, sums.Select((s, i) => counts[i] > 0 ? (ushort)Math.Round(s / counts[i]) : (ushort)0).ToArray());
        }

        /// <summary>Keeps only the part of the image inside the rectangle.</summary>
        public static void Crop(IFormat image, Rectangle rectangle)
        {
            var frame = (IRFrame)image.Frame;
            Rectangle r = Rectangle.Intersect(rectangle, new Rectangle(0, 0, frame.Width, frame.Height));
            var signal = new ushort[r.Width * r.Height];
            for (int y = 0; y < r.Height; y++)
                for (int x = 0; x < r.Width; x++)
                    signal[y * r.Width + x] = frame[r.X + x, r.Y + y];
            frame.Resize(r.Width, r.Height, signal);
        }
    }

    /// <summary>Maps points of a picture shown at the display's size to pixels of the frame.</summary>
    public class GainOffset
    {
        private readonly Rectangle _display;
        private readonly IPixels _frame;

        public GainOffset(Rectangle display, IPixels frame)
        {
            _display = display;
            _frame = frame;
        }

        public Point LogicalToImage(Point point)
        {
            double gainX = _display.Width > 0 ? (double)_frame.Width / _display.Width : 1;
            double gainY = _display.Height > 0 ? (double)_frame.Height / _display.Height : 1;
            return new Point((int)Math.Round((point.X - _display.X) * gainX), (int)Math.Round((point.Y - _display.Y) * gainY));
        }
    }
}

namespace Valvobex.Cronos.ImageProcessing.IR
{
    /// <summary>Holds the namespace that callers import.</summary>
    internal static class NamespaceHolder
    {
    }
}
