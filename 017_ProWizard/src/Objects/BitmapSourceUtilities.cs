/*
 * Converts and resizes images between GDI+ and WPF. CreateBitmapSource returns null for a null
 * bitmap. Otherwise it runs the conversion on a single dispatcher thread, which is picked on the
 * first call and kept for the life of the instance. CreateResizedImage redraws any WPF image into
 * a new frozen bitmap of a given pixel size. ToMediaPixelFormat maps GDI+ pixel formats to their
 * WPF equivalents.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace ProWizard.Objects
{
    public partial class BitmapSourceUtilities
    {
        private readonly BitmapData _bitmapData = new BitmapData();
        private WriteableBitmap _bitmapSource;
        private Rectangle _sourceRect;
        private Int32Rect _irImageRect;
        /// <summary>
        /// Set only while null and never replaced, so every conversion on this instance targets the
        /// same thread.
        /// </summary>
        private Dispatcher _dispatcher;

        public BitmapSource CreateBitmapSource(Bitmap source)
        {
            // A null input yields null rather than an exception, unlike CreateResizedImage, which
            // throws.
            if (source == null)
                return null;

            // The first call fixes the dispatcher to the application's dispatcher, or to the
            // calling thread when there is no application. Later calls from any
            // other thread are marshalled to it through Invoke, so the WPF objects are created on
            // that thread.
            if (_dispatcher == null) _dispatcher = Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;

            if (_dispatcher.CheckAccess())
                return CreateBitmapSourceThreadSafe(source);

            // Invoke blocks the caller until the conversion finishes on the dispatcher thread and
            // hands back its result as object, hence the cast.
            return (BitmapSource)_dispatcher.Invoke(DispatcherPriority.Normal, new System.Func<Bitmap, BitmapSource>(CreateBitmapSourceThreadSafe), source);
        }

        /// <summary>
        /// Copies alpha, red, green and blue unchanged: drawing color (255, 10, 20, 30) becomes
        /// media color (255, 10, 20, 30).
        /// </summary>
        static System.Windows.Media.Color Convert(System.Drawing.Color drawingColor)
        {
            return System.Windows.Media.Color.FromArgb(drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B);
        }

        public static BitmapSource CreateResizedImage(ImageSource source, int width, int height)
        {
            // Width and height must each be at least one pixel, and these checks run before any
            // drawing is done.
            if (source == null)
                throw new System.ArgumentNullException("source");
            if (width < 1)
                throw new System.ArgumentOutOfRangeException("width");
            if (height < 1)
                throw new System.ArgumentOutOfRangeException("height");

            // The source is stretched to fill the whole rectangle, so aspect ratio is not kept: a
            // 400x300 image asked for at 100x100 becomes a square 100x100 bitmap.
            var rect = new Rect(0, 0, width, height);

            var group = new DrawingVisual();
            var drawingContext = group.RenderOpen();
            drawingContext.DrawImage(source, rect);
            drawingContext.Close();

            // At 96 DPI one device-independent unit equals one pixel, so the bitmap is exactly
            // width by height pixels.
            var resizedImage = new RenderTargetBitmap((int)rect.Width, (int)rect.Height, 96, 96, PixelFormats.Default);
            resizedImage.Render(group);
            // Freezing makes the result read-only and usable from threads other than the one that
            // rendered it.
            resizedImage.Freeze();

            return resizedImage;
        }

        /// <summary>
        /// Converts a System.Drawing.Imaging.PixelFormat to a System.Windows.Media.PixelFormat.
        /// Only supported formats can be used. Check that first, then use this.
        /// </summary>
        /// <param name="imagePixelFormat">The System.Drawing.Imaging.PixelFormat to convert to a System.Windows.Media.PixelFormat.</param>
        /// <param name="isIndexed">Whether or not the pixel format contains index values or not.</param>
        /// <returns>Returns the matching System.Windows.Media.PixelFormat</returns>
        private static System.Windows.Media.PixelFormat ToMediaPixelFormat(System.Drawing.Imaging.PixelFormat imagePixelFormat, out bool isIndexed)
        {
            // Only the three indexed formats set isIndexed, which tells the caller that a palette
            // must go with the pixel data.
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
                // Format24bppRgb stores its bytes in memory as blue, green, red, which is what WPF
                // calls Bgr24, and the 32-bit formats follow the same byte order.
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
                // Any format not listed here, for example Format16bppArgb1555, throws.
                default:
                    throw new System.ArgumentOutOfRangeException("imagePixelFormat");
            }
        }
    }
}
