/*
 * Formats byte and kilobyte counts as size strings with a " KB" or " MB" suffix, using 1024 as the
 * step between units. Each method maps zero to 0, raises any nonzero value below one unit to 1,
 * and divides larger values. A new NumberFormatInfo is culture-independent, so the decimal
 * separator is always a period whatever the user's locale.
 */
using System.Globalization;

namespace PortalControlLibrary
{
    internal class Conversion
    {
        #region Constants

        private static readonly uint oneKB = 1024;
        private static readonly uint oneMB = (1024 * 1024);

        #endregion

        #region Public static methods


        /// <summary>
        /// The input is already in kilobytes, so one division by 1024 gives megabytes with two
        /// decimals. For example, 1536 KB becomes "1.50 MB", and anything from 1 to 1023 KB shows
        /// as "1.00 MB".
        /// </summary>
        public static string ConvertKBtoMB(ulong kbSize)
        {
            double size;
            NumberFormatInfo formatProvider = new NumberFormatInfo();

            if (kbSize < oneKB)
            {
                if (kbSize == 0)
                {
                    size = 0;
                }
                else
                {
                    size = 1;
                }
            }
            else
            {
                size = (double)kbSize / (double)oneKB;
            }

            string returnSize = size.ToString("0.00", formatProvider);

            return returnSize + " MB";
        }
        
        /// <summary>
        /// 2560 bytes gives "2.50 KB"; 1 to 1023 bytes give "1.00 KB".
        /// </summary>
        public static string ConvertBytestoKB(uint bytes)
        {
            double size;
            NumberFormatInfo formatProvider = new NumberFormatInfo();

            if (bytes < oneKB)
            {
                if (bytes == 0)
                {
                    size = 0;
                }
                else
                {
                    size = 1;
                }
            }
            else
            {
                size = (double)bytes / (double)oneKB;
            }

            string returnSize = size.ToString("0.00", formatProvider);

            return returnSize + " KB";
        }

        public static string ConvertBytestoMB(uint bytes)
        {
            double size;
            NumberFormatInfo formatProvider = new NumberFormatInfo();

            if (bytes < oneMB)
            {
                if (bytes == 0)
                {
                    size = 0;
                }
                else
                {
                    size = 1;
                }
            }
            else
            {
                // uint / uint is integer division done before the value is stored in the double,
                // so fractions are dropped: 1,572,864 bytes (1.5 MB) gives "1 MB".
                size = bytes / oneMB;
            }

            string returnSize = size.ToString("0", formatProvider);

            return returnSize + " MB";
        }

        /// <summary>
        /// Same rules as the uint overload, for sizes beyond the uint range; ulong / uint also
        /// truncates, so 3.9 GB gives "3993 MB" rather than a rounded value.
        /// </summary>
        public static string ConvertBytestoMB(ulong bytes)
        {
            double size;
            NumberFormatInfo formatProvider = new NumberFormatInfo();

            if (bytes < oneMB)
            {
                if (bytes == 0)
                {
                    size = 0;
                }
                else
                {
                    size = 1;
                }
            }
            else
            {
                size = bytes / oneMB;
            }

            string returnSize = size.ToString("0", formatProvider);

            return returnSize + " MB";
        }

        #endregion
    }
}
