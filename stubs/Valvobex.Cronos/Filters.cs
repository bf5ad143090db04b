// Stand-in for the maker's imaging SDK; not the real library.
// Filters turn a thermal frame into a coloured picture (iron palette) or change the frame.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Valvobex.Cronos.IR;
using Valvobex.Cronos.IR.Formats;

namespace Valvobex.Cronos.Filter
{
    /// <summary>A step of image processing: takes the frame and the picture so far, gives a picture.</summary>
    public abstract class ImageFilter
    {
        public abstract IPixels Update(ref IFrame frame, IPixels input);
    }

    internal static class Colorization
    {
        public enum Scale { Signal, Temperature, Equalized, Detail }

        /// <summary>The iron palette: black, blue-violet, red, orange, yellow, white.</summary>
        public static Color Iron(double t)
        {
            t = Math.Max(0, Math.Min(1, t));
            int r = (int)(255 * Math.Min(1, t * 1.8));
            int g = (int)(255 * Math.Max(0, Math.Min(1, (t - 0.35) * 1.7)));
            int b = (int)(255 * (t < 0.3 ? t / 0.3 * 0.6 : Math.Max(0, 0.6 - (t - 0.3) * 2) + Math.Max(0, (t - 0.85) * 6)));
            return Color.FromArgb(255, r, g, Math.Min(255, b));
        }

        /// <summary>Each pixel's place between the coldest (0) and the hottest (1) of the frame.</summary>
        public static double[] Levels(IRFrame frame, Scale scale)
        {
            int count = frame.Width * frame.Height;
            var values = new double[count];
            for (int i = 0; i < count; i++)
                values[i] = scale == Scale.Temperature ? frame.Owner.ObjectKelvin(i % frame.Width, i / frame.Width) : frame.Signal[i];
            if (scale == Scale.Detail)
                values = Enhance(frame, values);
            if (scale == Scale.Equalized)
            {
                var sorted = values.Select((v, i) => new { v, i }).OrderBy(p => p.v).ToArray();
                var levels = new double[count];
                for (int start = 0, end; start < count; start = end)
                {
                    // Equal values share one level: the middle rank of their run.
                    for (end = start; end < count && sorted[end].v == sorted[start].v; end++) { }
                    for (int rank = start; rank < end; rank++)
                        levels[sorted[rank].i] = count > 1 ? (start + end - 1) / 2.0 / (count - 1) : 0.5;
                }
                return levels;
            }
            double min = values.DefaultIfEmpty(0).Min(), max = values.DefaultIfEmpty(0).Max();
            return values.Select(v => max > min ? (v - min) / (max - min) : 0.5).ToArray();
        }

        /// <summary>Adds twice the difference to the 3 x 3 average, so edges stand out.</summary>
        private static double[] Enhance(IRFrame frame, double[] values)
        {
            var result = new double[values.Length];
            for (int y = 0; y < frame.Height; y++)
                for (int x = 0; x < frame.Width; x++)
                {
                    double sum = 0;
                    int n = 0;
                    for (int dy = -1; dy <= 1; dy++)
                        for (int dx = -1; dx <= 1; dx++)
                            if (x + dx >= 0 && y + dy >= 0 && x + dx < frame.Width && y + dy < frame.Height)
                            {
                                sum += values[(y + dy) * frame.Width + x + dx];
                                n++;
                            }
                    double v = values[y * frame.Width + x];
                    result[y * frame.Width + x] = v + 2 * (v - sum / n);
                }
            return result;
        }

        public static Scale ScaleOf(ColorDistribution distribution)
        {
            switch (distribution)
            {
                case ColorDistribution.SignalLinear: return Scale.Signal;
                case ColorDistribution.TemperatureLinear: return Scale.Temperature;
                case ColorDistribution.DigitalDetailEnhancement: return Scale.Detail;
                default: return Scale.Equalized;
            }
        }

        public static PixelBuffer Buffer(IFrame frame, Scale scale)
        {
            var irFrame = (IRFrame)frame;
            double[] levels = Levels(irFrame, scale);
            if (irFrame.Owner.Palette.Inverted)
                levels = levels.Select(l => 1 - l).ToArray();
            var buffer = new PixelBuffer(irFrame.Width, irFrame.Height, IR.Formats.PixelFormat.ARGB32);
            for (int i = 0; i < levels.Length; i++)
            {
                Color c = Iron(levels[i]);
                int o = (i / irFrame.Width) * buffer.Stride + (i % irFrame.Width) * 4;
                buffer.Data[o] = c.B;
                buffer.Data[o + 1] = c.G;
                buffer.Data[o + 2] = c.R;
                buffer.Data[o + 3] = 255;
            }
            return buffer;
        }

        public static Bitmap Colorize(IFrame frame, Scale scale)
        {
            using (PixelBuffer buffer = Buffer(frame, scale))
                return buffer.ToBitmap();
        }

        /// <summary>Blends the frame's visual picture into the coloured one; edges only, or half and half.</summary>
        public static IPixels Fuse(IFrame frame, bool edgesOnly)
        {
            PixelBuffer thermal = Buffer(frame, Scale.Equalized);
            System.Drawing.Image visual = ((IRFrame)frame).Owner.JpegImage;
            if (visual == null)
                return thermal;
            using (var scaled = new Bitmap(visual, thermal.Width, thermal.Height))
            using (PixelBuffer picture = PixelBuffer.FromBitmap(scaled))
            {
                for (int y = 0; y < thermal.Height; y++)
                    for (int x = 0; x < thermal.Width; x++)
                    {
                        int o = y * thermal.Stride + x * 4;
                        double luma = Luma(picture, x, y);
                        double add = edgesOnly ? 2 * (luma - Neighbours(picture, x, y)) : 0;
                        for (int c = 0; c < 3; c++)
                        {
                            double v = edgesOnly ? thermal.Data[o + c] + add : (thermal.Data[o + c] + luma) / 2;
                            thermal.Data[o + c] = (byte)Math.Max(0, Math.Min(255, v));
                        }
                    }
            }
            return thermal;
        }

        private static double Luma(PixelBuffer p, int x, int y)
        {
            int o = y * p.Stride + x * 4;
            return 0.114 * p.Data[o] + 0.587 * p.Data[o + 1] + 0.299 * p.Data[o + 2];
        }

        private static double Neighbours(PixelBuffer p, int x, int y)
        {
            double sum = 0;
            int n = 0;
            for (int dy = -1; dy <= 1; dy++)
                for (int dx = -1; dx <= 1; dx++)
                    if (x + dx >= 0 && y + dy >= 0 && x + dx < p.Width && y + dy < p.Height)
                    {
                        sum += Luma(p, x + dx, y + dy);
                        n++;
                    }
            return sum / n;
        }

        public static PixelBuffer Draw(IPixels input, Action<Graphics, Bitmap> draw)
        {
            Bitmap source = input is IFrame ? Colorize((IFrame)input, Scale.Signal) : ((PixelBuffer)input).ToBitmap();
            using (source)
            using (var target = new Bitmap(source.Width, source.Height))
            {
                using (Graphics g = Graphics.FromImage(target))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    draw(g, source);
                }
                return PixelBuffer.FromBitmap(target);
            }
        }
    }

    public class SignalLinearColorizationFilter : ImageFilter
    {
        public override IPixels Update(ref IFrame frame, IPixels input) => Colorization.Buffer(frame, Colorization.Scale.Signal);
    }

    public class TemperatureLinearColorizationFilter : ImageFilter
    {
        public override IPixels Update(ref IFrame frame, IPixels input) => Colorization.Buffer(frame, Colorization.Scale.Temperature);
    }

    public class HistogramEqualizationColorizationFilter : ImageFilter
    {
        public override IPixels Update(ref IFrame frame, IPixels input) => Colorization.Buffer(frame, Colorization.Scale.Equalized);
    }

    public class DDEColorizationFilter : ImageFilter
    {
        public override IPixels Update(ref IFrame frame, IPixels input) => Colorization.Buffer(frame, Colorization.Scale.Detail);
    }

    public class FusionColorizationFilter : ImageFilter
    {
        public override IPixels Update(ref IFrame frame, IPixels input) => Colorization.Fuse(frame, false);
    }

    public class HighContrastFusionColorizationFilter : ImageFilter
    {
        public override IPixels Update(ref IFrame frame, IPixels input) => Colorization.Fuse(frame, true);
    }

    /// <summary>Shows the part of the picture the camera zoomed to: scaled about the centre, panned and turned.</summary>
    public class ZoomColorizationFilter : ImageFilter
    {
        public float ZoomFactor { get; set; } = 1.0F;
        public int PanX { get; set; }
        public int PanY { get; set; }
        public float ZoomRotate { get; set; }

        public override IPixels Update(ref IFrame frame, IPixels input)
        {
            return Colorization.Draw(input, (g, source) =>
            {
                g.TranslateTransform(source.Width / 2f, source.Height / 2f);
                g.RotateTransform(ZoomRotate);
                g.ScaleTransform(ZoomFactor, ZoomFactor);
                g.TranslateTransform(-source.Width / 2f - PanX, -source.Height / 2f - PanY);
                g.DrawImage(source, 0, 0, source.Width, source.Height);
            });
        }
    }

    /// <summary>Draws the frame's sketch over the picture when the sketch is shown.</summary>
    public class ImageOverlayColorizationFilter : ImageFilter
    {
        public override IPixels Update(ref IFrame frame, IPixels input)
        {
            var sketch = frame as ISketch;
            return Colorization.Draw(input, (g, source) =>
            {
                g.DrawImage(source, 0, 0, source.Width, source.Height);
                if (sketch != null && sketch.Enabled && sketch.Sketch != null)
                    g.DrawImage(sketch.Sketch, 0, 0, source.Width, source.Height);
            });
        }
    }

    public enum CorrectionMethod { Vertical, Horizontal }

    /// <summary>
    /// Straightens the frame so that the two lines given by Points (start and end of each) become
    /// parallel: vertical lines for Vertical, horizontal ones for Horizontal.
    /// The quadrilateral of the four points is mapped onto its bounding rectangle.
    /// </summary>
    public class PerspectiveCorrectionFilter : ImageFilter
    {
        public bool ReplaceInput { get; set; }
        public CorrectionMethod CorrectionMethod { get; set; }
        public List<Point> Points { get; set; } = new List<Point>();

        public override IPixels Update(ref IFrame frame, IPixels input)
        {
            var source = (IRFrame)frame;
            if (Points.Count < 4)
                return source;
            PointF[] quad = Corners();
            float left = quad.Min(p => p.X), right = quad.Max(p => p.X), top = quad.Min(p => p.Y), bottom = quad.Max(p => p.Y);
            var result = (ushort[])source.Signal.Clone();
            for (int y = 0; y < source.Height; y++)
                for (int x = 0; x < source.Width; x++)
                {
                    float u = (x - left) / Math.Max(1, right - left), v = (y - top) / Math.Max(1, bottom - top);
                    if (u < 0 || u > 1 || v < 0 || v > 1)
                        continue;
                    PointF top1 = Lerp(quad[0], quad[1], u), bottom1 = Lerp(quad[3], quad[2], u);
                    PointF from = Lerp(top1, bottom1, v);
                    int sx = (int)Math.Round(from.X), sy = (int)Math.Round(from.Y);
                    if (sx >= 0 && sy >= 0 && sx < source.Width && sy < source.Height)
                        result[y * source.Width + x] = source[sx, sy];
                }
            if (ReplaceInput)
            {
                Array.Copy(result, source.Signal, result.Length);
                return source;
            }
            var copy = new IRImage(source.Width, source.Height, 0).Frame;
            Array.Copy(result, copy.Signal, result.Length);
            return copy;
        }

        /// <summary>Top-left, top-right, bottom-right, bottom-left of the area the lines bound.</summary>
        private PointF[] Corners()
        {
            Point a0 = Points[0], a1 = Points[1], b0 = Points[2], b1 = Points[3];
            if (CorrectionMethod == CorrectionMethod.Vertical)
            {
                // Two near-vertical lines: the first is left, each runs top to bottom.
                Point[] l = a0.Y <= a1.Y ? new[] { a0, a1 } : new[] { a1, a0 };
                Point[] r = b0.Y <= b1.Y ? new[] { b0, b1 } : new[] { b1, b0 };
                if (l[0].X > r[0].X) { var t = l; l = r; r = t; }
                return new PointF[] { l[0], r[0], r[1], l[1] };
            }
            Point[] t1 = a0.X <= a1.X ? new[] { a0, a1 } : new[] { a1, a0 };
            Point[] b = b0.X <= b1.X ? new[] { b0, b1 } : new[] { b1, b0 };
            if (t1[0].Y > b[0].Y) { var t = t1; t1 = b; b = t; }
            return new PointF[] { t1[0], t1[1], b[1], b[0] };
        }

        private static PointF Lerp(PointF a, PointF b, float t) => new PointF(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
    }
}
