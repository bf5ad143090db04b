/*
 * Converts images for WPF display: CreateBitmapSource turns a System.Drawing.Bitmap into a
 * BitmapSource, CreateResizedImage renders any ImageSource into a frozen bitmap of an exact pixel
 * size, and ToMediaPixelFormat maps GDI+ pixel formats to WPF ones. The dispatcher is captured on
 * the first CreateBitmapSource call and reused afterwards, so every later conversion runs on that
 * first caller's thread, directly when already there and through a blocking Invoke otherwise.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Media;
using Valvobex.Cronos.R;
using Valvobex.Cronos.Core.Rendering;
using Valvobex.Cronos.Diagnostics;
using System.Windows.Controls;

namespace Valvobex.Cronos.Windows
{
    /// <summary>
    /// Utility class to creates BitmapSource from different type of images
    /// </summary>
    public partial class BitmapSourceUtilities
    {
        /// <summary>
        /// Creates a BitmapSource from a Drawing.Bitmap
        /// </summary>
        /// <param name="source">Drawing.Bitmap source</param>
        /// <returns>A BitmapSource</returns>
        public BitmapSource CreateBitmapSource(System.Drawing.Bitmap source)
        {
            BitmapSource retval;

            // Check values
            if (source == null) return null;

            // Dispatcher.CurrentDispatcher belongs to the calling thread, so whichever thread
            // calls first becomes the conversion thread for this instance.
            if (_dispatcher == null)
                _dispatcher = Dispatcher.CurrentDispatcher;

            // CheckAccess is true only on the dispatcher's own thread; any other thread waits in
            // Invoke until the conversion has run there, then casts the result back to
            // BitmapSource.
            if (_dispatcher.CheckAccess())
            {
                retval = CreateBitmapSourceThreadSafe(source);
            }
            else
            {
                retval = (BitmapSource)_dispatcher.Invoke(DispatcherPriority.Normal, new Func<Bitmap, BitmapSource>(CreateBitmapSourceThreadSafe), source);
            }
            return retval;
        }

        /// <summary>
        /// Stretches the source to exactly width by height without keeping the aspect ratio: a
        /// 640x480 image asked for at 100x100 comes back 100x100.
        /// </summary>
        public static BitmapSource CreateResizedImage(ImageSource source, int width, int height)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            if (width < 1)
                throw new ArgumentOutOfRangeException("width");

            if (height < 1)
                throw new ArgumentOutOfRangeException("height");

            Rect rect = new Rect(0, 0, width, height);

            var drawingVisual = new DrawingVisual();
            using (var drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawImage(source, rect);
            }

            // At 96 DPI one device-independent unit is one pixel, so the bitmap is width by height
            // pixels.
            var resizedImage = new RenderTargetBitmap((int)rect.Width, (int)rect.Height, 96, 96, PixelFormats.Default);
            resizedImage.Render(drawingVisual);
            // Freezing makes the result read-only and usable from threads other than the one that
            // rendered it.
            resizedImage.Freeze();
            return resizedImage;

        }

        /// <summary>
        /// Converts from a System.Drawing.PixelFormat to a System.Windows.Media.PixelFormat
        /// </summary>
        static System.Windows.Media.PixelFormat ToMediaPixelFormat(System.Drawing.Imaging.PixelFormat imagePixelFormat, out bool isIndexed)
        {
            // isIndexed is set only for the 1, 4 and 8 bpp indexed formats, whose pixels are
            // palette indexes.
            isIndexed = false;

            switch (imagePixelFormat)
            {
                case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                    isIndexed = true;
                    return PixelFormats.Indexed1;
                case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
                    isIndexed = true;
                    return PixelFormats.Indexed4;
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                    isIndexed = true;
                    return PixelFormats.Indexed8;
                case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
                    return PixelFormats.Gray16;
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb555:
                    return PixelFormats.Bgr555;
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb565:
                    return PixelFormats.Bgr565;
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    return PixelFormats.Bgr24;
                case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                    return PixelFormats.Bgr32;
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                    return PixelFormats.Bgra32;
                case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
                    return PixelFormats.Pbgra32;
                case System.Drawing.Imaging.PixelFormat.Format48bppRgb:
                    return PixelFormats.Rgb48;
                case System.Drawing.Imaging.PixelFormat.Format64bppArgb:
                    return PixelFormats.Rgba64;
                case System.Drawing.Imaging.PixelFormat.Format64bppPArgb:
                    return PixelFormats.Prgba64;
            }
            // Any format without a case, for example Format16bppArgb1555, ends up here and throws.
            throw new ArgumentOutOfRangeException("imagePixelFormat");
        }

        private readonly BitmapData _bitmapData = new BitmapData();
        private WriteableBitmap _bitmapSource;
        private System.Drawing.Rectangle _sourceRect;
        private Int32Rect _irImageRect;
        /// <summary>
        /// Captured on the first CreateBitmapSource call and reused for every later call.
        /// </summary>
        private Dispatcher _dispatcher;
    }
}
