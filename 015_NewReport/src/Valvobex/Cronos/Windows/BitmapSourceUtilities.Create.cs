using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Valvobex.Cronos.Windows
{
    public partial class BitmapSourceUtilities
    {
        /// <summary>
        /// Copies the bitmap's pixels into the writeable bitmap this object keeps, which is made
        /// again when the size or pixel format changes. Indexed bitmaps are copied as 32-bit ARGB.
        /// </summary>
        private BitmapSource CreateBitmapSourceThreadSafe(Bitmap source)
        {
            bool isIndexed;
            System.Windows.Media.PixelFormat format = ToMediaPixelFormat(source.PixelFormat, out isIndexed);
            if (isIndexed)
            {
                using (var copy = new Bitmap(source))
                    return CreateBitmapSourceThreadSafe(copy);
            }
            _sourceRect = new System.Drawing.Rectangle(0, 0, source.Width, source.Height);
            _irImageRect = new Int32Rect(0, 0, source.Width, source.Height);
            if (_bitmapSource == null || _bitmapSource.PixelWidth != source.Width || _bitmapSource.PixelHeight != source.Height || _bitmapSource.Format != format)
                _bitmapSource = new WriteableBitmap(source.Width, source.Height, 96, 96, format, null);
            source.LockBits(_sourceRect, ImageLockMode.ReadOnly, source.PixelFormat, _bitmapData);
            try
            {
                _bitmapSource.WritePixels(_irImageRect, _bitmapData.Scan0, _bitmapData.Stride * source.Height, _bitmapData.Stride);
            }
            finally
            {
                source.UnlockBits(_bitmapData);
            }
            return _bitmapSource;
        }
    }
}
