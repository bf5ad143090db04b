using System;
using System.Drawing;
using System.Text;
using System.Drawing.Imaging;
using System.Collections;

namespace WizardClassLibrary
{
    /// <summary>
    /// Maps GDI+ property Ids to their formatted strings. The indexer returns null for a missing
    /// key, and Add throws when the key is already present.
    /// </summary>
    public class ExifDictionary : DictionaryBase
    {
        public string this[int key]
        {
            get
            {
                return (string)Dictionary[key];
            }
            set
            {
                Dictionary[key] = value;
            }
        }
        public System.Collections.ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }
        public System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }
        public void Add(int key, string value)
        {
            Dictionary.Add(key, value);
        }
        public bool Contains(int key)
        {
            return Dictionary.Contains(key);
        }
        public void Remove(int key)
        {
            Dictionary.Remove(key);
        }
    }

    // Fraction class (signed 32-bit)
    public class Fraction
    {
        private int _numer;
        private int _denom;

        public Fraction(int numer, int denom)
        {
            _numer = numer;
            _denom = denom;
        }

        public override String ToString()
        {
            // A zero denominator is treated as 1, so (7,0) prints "7" rather than dividing by
            // zero.
            int x = _numer, y = (_denom == 0 ? 1 : _denom);

            // adjust the Math.Sign in case there is, i.e. (3,-9) => (-3,9)
            if (y < 0)
            {
                // The sign moves to the numerator so the denominator passed to Reduce is always
                // positive. For example, (3,-9) becomes (-3,9) and then prints "-1/3".
                x = x * -1;
                y = y * -1;
            }

            // normalize
            Reduce(ref x, ref y);

            String szResult;
            // A zero numerator prints "0" whatever the denominator, so (0,5) gives "0".
            if (x == 0)
            {
                szResult = "0";
            }
            else if (y == 1)
            {
                // common number (i.e. 20/1)
                szResult = x.ToString() + String.Empty;
            }
            else
            {
                szResult = x.ToString() + "/" + y.ToString();
            }

            return szResult;
        }

        /// <summary>
        /// Expects a positive denominator. A zero numerator is skipped because the subtraction GCD
        /// never ends when one argument is 0.
        /// </summary>
        private static void Reduce(ref int numer, ref int denom)
        {
            if (numer != 0)
            {
                // GCD only terminates for positive inputs, so the magnitude of the numerator is
                // used and the sign is kept by the division.
                int gcd = GCD(Math.Abs(numer), denom);
                numer = numer / gcd;
                denom = denom / gcd;
            }
        }

        /// <summary>
        /// Euclid's algorithm by repeated subtraction. Both arguments must be positive or the loop
        /// never ends. For example, GCD(12,18) goes 12,6 then 6,6 and returns 6.
        /// </summary>
        private static int GCD(int num1, int num2)
        {
            while (num1 != num2)
            {
                if (num1 > num2)
                {
                    num1 = num1 - num2;
                }
                else
                {
                    num2 = num2 - num1;
                }
            }

            return num1;
        }
    }

    // UFraction class (unsigned 32-bit)
    public class UFraction
    {
        private uint _numer;
        private uint _denom;

        public UFraction(uint numer, uint denom)
        {
            _numer = numer;
            _denom = denom;
        }

        public override String ToString()
        {
            // As with Fraction, a zero denominator counts as 1. For example, (10,1000) reduces to
            // "1/100" and (20,1) prints "20".
            uint x = _numer, y = (_denom == 0 ? 1 : _denom);

            // normalize
            Reduce(ref x, ref y);

            String szResult;
            if (x == 0)
            {
                szResult = "0";
            }
            else if (y == 1)
            {
                // common number (i.e. 20/1)
                szResult = x.ToString() + String.Empty;
            }
            else
            {
                szResult = x.ToString() + "/" + y.ToString();
            }

            return szResult;
        }

        private static void Reduce(ref uint numer, ref uint denom)
        {
            // Zero is skipped because GCD(0,n) would loop forever. The denominator here is never 0
            // because of the substitution in ToString.
            if (numer != 0)
            {
                uint gcd = GCD(numer, denom);
                numer = numer / gcd;
                denom = denom / gcd;
            }
        }

        /// <summary>
        /// Same subtraction GCD as Fraction, here on unsigned values. Both arguments must be
        /// non-zero.
        /// </summary>
        private static uint GCD(uint num1, uint num2)
        {
            while (num1 != num2)
            {
                if (num1 > num2)
                {
                    num1 = num1 - num2;
                }
                else
                {
                    num2 = num2 - num1;
                }
            }

            return num1;
        }
    }


    /// <summary>
    /// Extracts and formats the Exif metadata of an image.
    /// </summary>
    public class ExifExtractor:System.ICloneable
    {
        /// <summary>
        /// These values are compared directly with PropertyItem.Id, so changing one breaks both
        /// lookup and the special formatting in FormatValue.
        /// </summary>
        public enum PropertyTags : int
        {
            // The Following constants are "borrowed" from GDI+ internal representation (gdiplusimaging.h)
            PropertyTagGpsVer               = 0x0000,
            PropertyTagGpsLatitudeRef       = 0x0001,
            PropertyTagGpsLatitude          = 0x0002,
            PropertyTagGpsLongitudeRef      = 0x0003,
            PropertyTagGpsLongitude         = 0x0004,
            PropertyTagGpsAltitudeRef       = 0x0005,
            PropertyTagGpsAltitude          = 0x0006,
            PropertyTagGpsGpsTime           = 0x0007,
            PropertyTagGpsGpsSatellites     = 0x0008,
            PropertyTagGpsGpsStatus         = 0x0009,
            PropertyTagGpsGpsMeasureMode    = 0x000A,
            PropertyTagGpsGpsDop            = 0x000B,
            PropertyTagGpsSpeedRef          = 0x000C,
            PropertyTagGpsSpeed             = 0x000D,
            PropertyTagGpsTrackRef          = 0x000E,
            PropertyTagGpsTrack             = 0x000F,
            PropertyTagGpsImgDirRef         = 0x0010,
            PropertyTagGpsImgDir            = 0x0011,
            PropertyTagGpsMapDatum          = 0x0012,
            PropertyTagGpsDestLatRef        = 0x0013,
            PropertyTagGpsDestLat           = 0x0014,
            PropertyTagGpsDestLongRef       = 0x0015,
            PropertyTagGpsDestLong          = 0x0016,
            PropertyTagGpsDestBearRef       = 0x0017,
            PropertyTagGpsDestBear          = 0x0018,
            PropertyTagGpsDestDistRef       = 0x0019,
            PropertyTagGpsDestDist          = 0x001A,
    
            PropertyTagNewSubfileType       = 0x00FE,       /* type = UInt32 */
            PropertyTagSubfileType          = 0x00FF,       /* type = UInt16 */
            PropertyTagImageWidth           = 0x0100,       /* type = UInt16 or UInt32 */
            PropertyTagImageHeight          = 0x0101,       /* type = UInt16 or UInt32 */
            PropertyTagBitsPerSample        = 0x0102,       /* type = UInt16 */
            PropertyTagCompression          = 0x0103,       /* type = UInt16 */
            PropertyTagPhotometricInterp    = 0x0106,       /* type = UInt16 */
            PropertyTagThreshHolding        = 0x0107,       /* type = UInt16 */
            PropertyTagCellWidth            = 0x0108,       /* type = UInt16 */
            PropertyTagCellHeight           = 0x0109,       /* type = UInt16 */
            PropertyTagFillOrder            = 0x010A,       /* type = UInt16 */
            PropertyTagDocumentName         = 0x010D,
            PropertyTagImageDescription     = 0x010E,
            PropertyTagEquipMake            = 0x010F,
            PropertyTagEquipModel           = 0x0110,
            PropertyTagStripOffsets         = 0x0111,       /* type = UInt16 or UInt32 */
            PropertyTagOrientation          = 0x0112,       /* type = UInt16 */
            PropertyTagSamplesPerPixel      = 0x0115,       /* type = UInt16 */
            PropertyTagRowsPerStrip         = 0x0116,       /* type = UInt16 or UInt32 */
            PropertyTagStripBytesCount      = 0x0117,       /* type = UInt16 or UInt32 */
            PropertyTagMinSampleValue       = 0x0118,
            PropertyTagMaxSampleValue       = 0x0119,
            PropertyTagXResolution          = 0x011A,       /* type = UInt16 or UInt32 */
            PropertyTagYResolution          = 0x011B,       /* type = UInt16 or UInt32 */
            PropertyTagPlanarConfig         = 0x011C,       /* type = UInt16 */
            PropertyTagPageName             = 0x011D,
            PropertyTagXPosition            = 0x011E,
            PropertyTagYPosition            = 0x011F,
            PropertyTagFreeOffset           = 0x0120,
            PropertyTagFreeByteCounts       = 0x0121,
            PropertyTagGrayResponseUnit     = 0x0122,
            PropertyTagGrayResponseCurve    = 0x0123,
            PropertyTagT4Option             = 0x0124,
            PropertyTagT6Option             = 0x0125,
            PropertyTagResolutionUnit       = 0x0128,       /* type = UInt16 */
            PropertyTagPageNumber           = 0x0129,
            PropertyTagTransferFunction     = 0x012D,
            PropertyTagSoftwareUsed         = 0x0131,
            PropertyTagDateTime             = 0x0132,
            PropertyTagArtist               = 0x013B,
            PropertyTagHostComputer         = 0x013C,
            PropertyTagPredictor            = 0x013D,
            PropertyTagWhitePoint           = 0x013E,
            PropertyTagPrimaryChromaticities= 0x013F,
            PropertyTagColorMap             = 0x0140,
            PropertyTagHalftoneHints        = 0x0141,
            PropertyTagTileWidth            = 0x0142,
            PropertyTagTileLength           = 0x0143,
            PropertyTagTileOffset           = 0x0144,
            PropertyTagTileByteCounts       = 0x0145,
            PropertyTagInkSet               = 0x014C,
            PropertyTagInkNames             = 0x014D,
            PropertyTagNumberOfInks         = 0x014E,
            PropertyTagDotRange             = 0x0150,
            PropertyTagTargetPrinter        = 0x0151,
            PropertyTagExtraSamples         = 0x0152,
            PropertyTagSampleFormat         = 0x0153,
            PropertyTagSMinSampleValue      = 0x0154,
            PropertyTagSMaxSampleValue      = 0x0155,
            PropertyTagTransferRange        = 0x0156,
            PropertyTagJPEGProc             = 0x0200,
            PropertyTagJPEGInterFormat      = 0x0201,
            PropertyTagJPEGInterLength      = 0x0202,
            PropertyTagJPEGRestartInterval  = 0x0203,
            PropertyTagJPEGLosslessPredictors   = 0x0205,
            PropertyTagJPEGPointTransforms  = 0x0206,
            PropertyTagJPEGQTables          = 0x0207,
            PropertyTagJPEGDCTables         = 0x0208,
            PropertyTagJPEGACTables         = 0x0209,
            PropertyTagYCbCrCoefficients    = 0x0211,
            PropertyTagYCbCrSubsampling     = 0x0212,
            PropertyTagYCbCrPositioning     = 0x0213,
            PropertyTagREFBlackWhite        = 0x0214,
            PropertyTagGamma                = 0x0301,
            PropertyTagICCProfileDescriptor     = 0x0302,
            PropertyTagSRGBRenderingIntent  = 0x0303,

            PropertyTagImageTitle           = 0x0320,
            PropertyTagResolutionXUnit      = 0x5001,
            PropertyTagResolutionYUnit      = 0x5002,
            PropertyTagResolutionXLengthUnit    = 0x5003,
            PropertyTagResolutionYLengthUnit    = 0x5004,
            PropertyTagPrintFlags           = 0x5005,
            PropertyTagPrintFlagsVersion    = 0x5006,
            PropertyTagPrintFlagsCrop       = 0x5007,
            PropertyTagPrintFlagsBleedWidth = 0x5008,
            PropertyTagPrintFlagsBleedWidthScale    = 0x5009,
            PropertyTagHalftoneLPI          = 0x500A,
            PropertyTagHalftoneLPIUnit      = 0x500B,
            PropertyTagHalftoneDegree       = 0x500C,
            PropertyTagHalftoneShape        = 0x500D,
            PropertyTagHalftoneMisc         = 0x500E,
            PropertyTagHalftoneScreen       = 0x500F,
            PropertyTagJPEGQuality          = 0x5010,
            PropertyTagGridSize             = 0x5011,
            PropertyTagThumbnailFormat      = 0x5012,       /* 1 = JPEG, 0 = RAW RGB */
            PropertyTagThumbnailWidth       = 0x5013,
            PropertyTagThumbnailHeight      = 0x5014,
            PropertyTagThumbnailColorDepth  = 0x5015,
            PropertyTagThumbnailPlanes      = 0x5016,
            PropertyTagThumbnailRawBytes    = 0x5017,
            PropertyTagThumbnailSize        = 0x5018,
            PropertyTagThumbnailCompressedSize  = 0x5019,
            PropertyTagColorTransferFunction    = 0x501A,
            PropertyTagThumbnailData        = 0x501B,       /* RAW thumbnail bits in
                                                           JPEG format or
                                                           RGB format depends on
                                                           PropertyTagThumbnailFormat */

            PropertyTagThumbnailImageWidth      = 0x5020,   /* Thumbnail width */
            PropertyTagThumbnailImageHeight     = 0x5021,   /* Thumbnail height */
            PropertyTagThumbnailBitsPerSample   = 0x5022,   /* Number of bits per sample */
            PropertyTagThumbnailCompression     = 0x5023,   /* Compression Scheme */
            PropertyTagThumbnailPhotometricInterp   = 0x5024,   /* Pixel composition */
            PropertyTagThumbnailImageDescription    = 0x5025,   /* Image Tile */
            PropertyTagThumbnailEquipMake       = 0x5026,   /* Manufacturer of Image Input equipment */
            PropertyTagThumbnailEquipModel      = 0x5027,   /* Model of Image input equipment */
            PropertyTagThumbnailStripOffsets    = 0x5028,   /* Image data location */
            PropertyTagThumbnailOrientation     = 0x5029,   /* Orientation of image */
            PropertyTagThumbnailSamplesPerPixel = 0x502A,   /* Number of components */
            PropertyTagThumbnailRowsPerStrip    = 0x502B,   /* Number of rows per strip */
            PropertyTagThumbnailStripBytesCount = 0x502C,   /* Bytes per compressed strip */
            PropertyTagThumbnailResolutionX     = 0x502D,   /* Resolution in width direction */
            PropertyTagThumbnailResolutionY     = 0x502E,   /* Resolution in height direction */
            PropertyTagThumbnailPlanarConfig    = 0x502F,   /* Image data arrangement */
            PropertyTagThumbnailResolutionUnit  = 0x5030,   /* Unit of X and Y resolution */
            PropertyTagThumbnailTransferFunction    = 0x5031,   /* Transfer function */
            PropertyTagThumbnailSoftwareUsed    = 0x5032,   /* Software used */
            PropertyTagThumbnailDateTime        = 0x5033,   /* File change date and time */
            PropertyTagThumbnailArtist          = 0x5034,   /* Person who created the image */
            PropertyTagThumbnailWhitePoint      = 0x5035,   /* White point chromaticity */
            PropertyTagThumbnailPrimaryChromaticities   = 0x5036,
                                                        /* Chromaticities of primaries */
            PropertyTagThumbnailYCbCrCoefficients       = 0x5037,   /* Color space transforma-
                                                               tion coefficients */
            PropertyTagThumbnailYCbCrSubsampling        = 0x5038,   /* Subsampling ratio of Y to C */
            PropertyTagThumbnailYCbCrPositioning        = 0x5039,   /* Y and C position */
            PropertyTagThumbnailRefBlackWhite           = 0x503A,   /* Pair of black and white
                                                               reference values */
            PropertyTagThumbnailCopyRight       = 0x503B, /* CopyRight holder */

            PropertyTagLuminanceTable           = 0x5090,
            PropertyTagChrominanceTable         = 0x5091,

            PropertyTagFrameDelay               = 0x5100,
            PropertyTagLoopCount                = 0x5101,

            PropertyTagGlobalPalette            = 0x5102,
            PropertyTagIndexBackground          = 0x5103,
            PropertyTagIndexTransparent         = 0x5104,

            PropertyTagPixelUnit                = 0x5110,
            PropertyTagPixelPerUnitX            = 0x5111,
            PropertyTagPixelPerUnitY            = 0x5112,

            PropertyTagPaletteHistogram         = 0x5113,

            /// The following constants are used to determine location of other properties
            PropertyTagCopyright                = 0x8298,
            PropertyTagExifExposureTime         = 0x829A,
            PropertyTagExifFNumber              = 0x829D,

            PropertyTagExifIFD                  = 0x8769,

            PropertyTagICCProfile               = 0x8773,       /* This TAG is for ICC profile */

            PropertyTagExifExposureProg         = 0x8822,
            PropertyTagExifSpectralSense        = 0x8824,
            PropertyTagGpsIFD                   = 0x8825,       /* This TAG is for Graphics Pointer */
            PropertyTagExifISOSpeed             = 0x8827,
            PropertyTagExifOECF                 = 0x8828,

            PropertyTagExifVer                  = 0x9000,
            PropertyTagExifDTOrig               = 0x9003,       /* Date & time of original */
            PropertyTagExifDTDigitized          = 0x9004,       /* Date & time of digital data generation */
            PropertyTagExifCompConfig           = 0x9101,
            PropertyTagExifCompBPP              = 0x9102,

            PropertyTagExifShutterSpeed         = 0x9201,
            PropertyTagExifAperture             = 0x9202,
            PropertyTagExifBrightness           = 0x9203,
            PropertyTagExifExposureBias         = 0x9204,
            PropertyTagExifMaxAperture          = 0x9205,
            PropertyTagExifSubjectDist          = 0x9206,
            PropertyTagExifMeteringMode         = 0x9207,
            PropertyTagExifLightSource          = 0x9208,
            PropertyTagExifFlash                = 0x9209,
            PropertyTagExifFocalLength          = 0x920A,
            PropertyTagExifMakerNote            = 0x927C,
            PropertyTagExifUserComment          = 0x9286,       /* IFD private tag */
            PropertyTagExifDTSubsec             = 0x9290,
            PropertyTagExifDTOrigSS             = 0x9291,
            PropertyTagExifDTDigSS              = 0x9292,

            PropertyTagExifMSComment            = 0x9C9C,
            PropertyTagExifFPXVer               = 0xA000,
            PropertyTagExifColorSpace           = 0xA001,
            PropertyTagExifPixXDim              = 0xA002,
            PropertyTagExifPixYDim              = 0xA003,
            PropertyTagExifRelatedWav           = 0xA004,       /* related sound file */
            PropertyTagExifInterop              = 0xA005,
            PropertyTagExifFlashEnergy          = 0xA20B,
            PropertyTagExifSpatialFR            = 0xA20C,
            PropertyTagExifFocalXRes            = 0xA20E,
            PropertyTagExifFocalYRes            = 0xA20F,
            PropertyTagExifFocalResUnit         = 0xA210,
            PropertyTagExifSubjectLoc           = 0xA214,
            PropertyTagExifExposureIndex        = 0xA215,
            PropertyTagExifSensingMethod        = 0xA217,
            PropertyTagExifFileSource           = 0xA300,
            PropertyTagExifSceneType            = 0xA301,
            PropertyTagExifCfaPattern           = 0xA302,
        }

        /// <summary>
        /// string representation of double, used by FormatTagRational and FormatTagSRational
        /// </summary>
        public const string DOUBLETYPE_FORMAT = "0.0####";

        /// <summary>
        /// Byte Size - used during the byte conversion operation
        /// </summary>
        public const int BYTEJUMP_SHORT = 2;

        /// <summary>
        /// Byte Size - used during the byte conversion operation
        /// </summary>
        public const int BYTEJUMP_LONG = 4;

        /// <summary>
        /// Byte Size - used during the byte conversion operation
        /// </summary>
        public const int BYTEJUMP_RATIONAL = 8;

        /// <summary>
        /// Byte Size - used during the byte conversion operation
        /// </summary>
        public const int BYTEJUMP_SLONG = 4;

        /// <summary>
        /// Byte Size - used during the byte conversion operation
        /// </summary>
        public const int BYTEJUMP_SRATIONAL = 8;

        /// <summary>
        /// Exif Tag Value - Tag is not defined in this object
        /// </summary>
        public const int PropertyTagTypeByte = 1;

        /// <summary>
        /// Exif Tag Value - Tag is not defined in this object
        /// </summary>
        public const int PropertyTagTypeASCII = 2;

        /// <summary>
        /// Exif Tag Value - Tag is not defined in this object
        /// </summary>
        public const int PropertyTagTypeShort = 3;

        /// <summary>
        /// Exif Tag Value - Tag is not defined in this object
        /// </summary>
        public const int PropertyTagTypeLong = 4;

        /// <summary>
        /// Exif Tag Value - Tag is not defined in this object
        /// </summary>
        public const int PropertyTagTypeRational = 5;

        /// <summary>
        /// Exif Tag Value - Tag is not defined in this object
        /// </summary>
        private const int PropertyTagTypeUndefined = 7;

        /// <summary>
        /// Exif Tag Value - Signed long, 4 bytes type value, range from -2147483648 to 2147483647.
        /// </summary>
        private const int PropertyTagTypeSLong = 9;

        /// <summary>
        /// Exif Tag Value - Signed rational using 2 long (4 bytes) value, first is Numerator, second is Denominator, range 2147483647/2147483647 
        /// </summary>
        private const int PropertyTagTypeSRational = 10;

        /// <summary>
        /// Internal Format Instruction - no instructions - just binary output
        /// </summary>
        private const int FormatInstructionNone = 0;

        /// <summary>
        /// Internal Format Instruction - Reformat binary into fression
        /// </summary>
        private const int FormatInstructionFraction = 1;

        /// <summary>
        /// Internal Format Instruction - Reformat binary into string but considering all bytes a valid char (0-255).
        /// Mainly used because the default implementation of encoding class expects a specific encoding, otherwise, we would have left strange chars as part of the final string.
        /// </summary>
        private const int FormatInstructionAllChar = 2;

        /// <summary>
        /// Internal Format Instruction - Get Base64 for the value, where all the other objects return would return nothing
        /// </summary>
        private const int FormatInstructionBase64 = 3;

        /// <summary>
        /// Internal Format Instruction - Reformat binary into string but considering all bytes a valid char (0-255).
        /// Mainly used because the default implementation of encoding class expects a specific encoding, otherwise, we would have left strange chars as part of the final string.
        /// This encoding also loads the GetEncoding(1252) to extract the string, and not not the local code page object.
        /// </summary>
        private const int FormatInstructionAllCharCodePage = 4;

        /// <summary>
        /// Internal Format Instruction - Reformat binary into unicode string.
        /// </summary>
        private const int FormatInstructionUnicode = 5;

        /// <summary>
        /// Private dictionary which stores all values which were loaded via the ExtractProperties function.
        /// This object will always store the last value associated with an Id.
        /// </summary>
        private ExifDictionary dictionary = new ExifDictionary();

        /// <summary>
        /// Private encoding object, which will be used to Format Type Ascii
        /// </summary>
        private ASCIIEncoding encoding = new ASCIIEncoding();

        #region Public Members
        /// <summary>
        /// Copies values to a new ExifExtractor
        /// </summary>
        /// <returns>The current object</returns>
        public object Clone()
        {
            // A new instance with its own dictionary. Only the entries are copied, and strings are
            // immutable, so later changes to either object do not affect the other.
            ExifExtractor res = new ExifExtractor();
            foreach (DictionaryEntry dict in dictionary)
            {
                res.dictionary.Add((int)dict.Key, (string)dict.Value);
            }

            return res;
        }

        /// <summary>
        ///  Extracts and formats all image metadata available in the current image
        /// </summary>
        /// <param name="img">Original image</param>
        public void ExtractExifData(System.Drawing.Image img)
        {
            // check arguments
            if (img == null)
            {
                // Thrown before the dictionary is cleared, so a null image leaves the previous
                // results in place.
                throw new ArgumentNullException();
            }

            // Clear the current dictionary
            dictionary.Clear();

            // The dictionary has already been cleared, so an image without properties ends up with
            // no entries rather than those of an earlier image.
            if (img.PropertyItems == null)
            {
                return;
            }

            // Load and format each property item
            try
            {
                // Any exception ends the whole loop through the catch below. Items loaded before
                // the failing one stay in the dictionary and the rest are dropped.
                foreach (System.Drawing.Imaging.PropertyItem pi in img.PropertyItems)
                {
                    // Unknown types and values that format to an empty string are not stored.
                    // GetExifData therefore returns empty for them, the same as for absent tags.
                    string res = FormatValue(pi);
                    // Only add valid data
                    if (res.Length > 0)
                    {
                        // Add throws on a repeated Id, which also stops loading through the catch.
                        dictionary.Add(pi.Id, res);
                    }
                }
            }
            catch
            {
                // ignore exceptions
            }
        }

        /// <summary>
        /// Extract information using the internal Exif Dictionary. 
        /// The type used (uint) is defined by the List of constants in this class.
        /// </summary>
        /// <param name="exifTag">Constant that defines this exif field.</param>
        /// <returns>A string containing all information about the property</returns>
        public string GetExifData(ExifExtractor.PropertyTags exifTag)
        {
            // Check for existence of the ItemTag
            if (dictionary.Contains((int)exifTag) == true)
            {
                return dictionary[(int)exifTag];
            }

            // A missing tag yields an empty string, never null.
            return string.Empty;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Formats the value according with the type
        /// </summary>
        /// <param name="propItem">Property Item with original content</param>
        /// <returns>Returns a string with type formatted according to internal classe specification.</returns>
        private string FormatValue(PropertyItem propItem)
        {
            // check arguments
            if (propItem == null)
            {
                return string.Empty;
            }

            // result variable
            string result;

            // special FormatInstruction cases
            int formatInstr = FormatInstructionNone;
            // The instruction is picked by Id, while the type decides which formatter runs. A
            // formatter that does not check the instruction ignores it.
            if (propItem.Id == (int)PropertyTags.PropertyTagThumbnailData)
            {
                formatInstr = FormatInstructionBase64;
            }
            else if (propItem.Id == (int)PropertyTags.PropertyTagExifExposureTime)
            {
                // Exposure time is shown as a reduced fraction, for example 1/250 instead of
                // 0.004, when it is stored as a rational.
                formatInstr = FormatInstructionFraction;
            }
            else if (propItem.Id == (int)PropertyTags.PropertyTagExifVer)
            {
                formatInstr = FormatInstructionAllChar;
            }
            else if (propItem.Id == (int)PropertyTags.PropertyTagImageDescription)
            {
                // Windows-1252 keeps bytes above 127 as accented characters, where ASCIIEncoding
                // would turn them into '?'.
                formatInstr = FormatInstructionAllCharCodePage;
            }
            else if (propItem.Id == (int)PropertyTags.PropertyTagExifUserComment)
            {
                formatInstr = FormatInstructionAllChar;
            }
            else if (propItem.Id == (int)PropertyTags.PropertyTagExifMSComment)
            {
                // Decoded as UTF-16 little-endian, two bytes per character.
                formatInstr = FormatInstructionUnicode;
            }

            // Type codes follow the Exif/TIFF type numbers. Codes without a case give an empty
            // string, so the tag is never stored.
            switch (propItem.Type)
            {
                case PropertyTagTypeByte:
                    result = FormatTagByte(propItem, formatInstr);
                    break;

                case PropertyTagTypeASCII:
                    result = FormatTagAscii(propItem, formatInstr);
                    break;

                case PropertyTagTypeShort:
                    result = FormatTagShort(propItem, formatInstr);
                    break;

                case PropertyTagTypeLong:
                    result = FormatTagLong(propItem, formatInstr);
                    break;

                case PropertyTagTypeRational:
                    result = FormatTagRational(propItem, formatInstr);
                    break;

                case PropertyTagTypeUndefined:
                    result = FormatTagUndefined(propItem, formatInstr);
                    break;

                case PropertyTagTypeSLong:
                    result = FormatTagSLong(propItem, formatInstr);
                    break;

                case PropertyTagTypeSRational:
                    result = FormatTagSRational(propItem, formatInstr);
                    break;

                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Formats a Byte (8-bit unsigned int) type object
        /// </summary>
        /// <param name="propItem">Object to be formatted</param>
        /// <param name="formatInstr">Format instruction, acceptable values are FormatInstructionNone, FormatInstructionBase64 and FormatInstructionUnicode</param>
        /// <returns>A string with type formatted according to internal classe specification.</returns>
        private string FormatTagByte(PropertyItem propItem, int formatInstr)
        {
            string result;
            // Check for special cases, and convert the object stored as byte, but processed as string.
            if (formatInstr == FormatInstructionBase64)
            {
                // Encodes the whole Value array, not only Len bytes.
                result = Convert.ToBase64String(propItem.Value);
            }
            else if (formatInstr == FormatInstructionUnicode)
            {
                UnicodeEncoding huni = new UnicodeEncoding();
                result = huni.GetString(propItem.Value, 0, propItem.Len);
            }
            else
            {
                // Hyphen-separated hex; for example, bytes 1, 2, 10 give "01-02-0A".
                result = BitConverter.ToString(propItem.Value, 0, propItem.Len);
            }

            return result;
        }

        /// <summary>
        /// Formats a ASCII (8-bit byte that contain a 7-bit ASCII code; the final byte shall be NULL) object
        /// </summary>
        /// <param name="propItem">Object to be formatted</param>
        /// <param name="formatInstr">Format instruction, acceptable values are FormatInstructionNone and FormatInstructionAllCharCodePage</param>
        /// <returns>A string with type formatted according to internal classe specification. The string will ignore the last byte of data.</returns>
        private string FormatTagAscii(PropertyItem propItem, int formatInstr)
        {
            string result;
            if (formatInstr == FormatInstructionAllCharCodePage)
            {
                Encoding codePageEnc = Encoding.GetEncoding(1252);
                // Len - 1 drops the terminating NUL byte. With Len 0 the count is -1, which
                // throws.
                result = codePageEnc.GetString(propItem.Value, 0, propItem.Len - 1);
            }
            else
            {
                // ASCIIEncoding replaces every byte above 127 with '?'.
                result = encoding.GetString(propItem.Value, 0, propItem.Len - 1);
            }

            return result;
        }

        /// <summary>
        /// Formats an Unsigned Short (16-bit unsigned int) type object
        /// </summary>
        /// <param name="propItem">Object to be formatted</param>
        /// <param name="formatInstr">Format instruction, acceptable value is FormatInstructionNone</param>
        /// <returns>A string with type formatted according to internal classe specification.</returns>
        private string FormatTagShort(PropertyItem propItem, int formatInstr)
        {
            string temp;
            string result = string.Empty;

            // convert bytes into numbers doing the needed jumps
            for (int Off = 0; Off < propItem.Len; Off += BYTEJUMP_SHORT)
            {
                // BitConverter reads in machine byte order. A Len that is not a multiple of 2
                // makes the last read run past the data and throw. For example, bytes 01 00 02 00
                // give "1 2".
                UInt16 val = BitConverter.ToUInt16(propItem.Value, Off);
                temp = val.ToString();
                result += temp;

                // add space to every item except the last one
                if (Off + BYTEJUMP_SHORT < propItem.Len)
                {
                    // Values are separated by single spaces with no trailing space.
                    result += " ";
                }
            }

            return result;
        }

        /// <summary>
        /// Formats an Unsigned Long (32-bit unsigned int) type object
        /// </summary>
        /// <param name="propItem">Object to be formatted</param>
        /// <param name="formatInstr">Format instruction, acceptable value is FormatInstructionNone</param>
        /// <returns>A string with type formatted according to internal classe specification.</returns>
        private string FormatTagLong(PropertyItem propItem, int formatInstr)
        {
            string temp;
            string result = string.Empty;
            for (int Off = 0; Off < propItem.Len; Off += BYTEJUMP_LONG)
            {
                // Four bytes per value. For example, bytes 10 00 00 00 give "16" on a
                // little-endian machine.
                UInt32 val = BitConverter.ToUInt32(propItem.Value, Off);
                temp = val.ToString();
                result += temp;

                // add space to every item except the last one
                if (Off + BYTEJUMP_LONG < propItem.Len)
                {
                    result += " ";
                }
            }

            return result;
        }

        /// <summary>
        /// Formats a Unsigned Rational (2 Unsigned Longs) type object
        /// </summary>
        /// <param name="propItem">Object to be formatted</param>
        /// <param name="formatInstr">Format instruction, acceptable values is FormatInstructionNone and FormatInstructionFraction</param>
        /// <returns>A string with type formatted according to internal classe specification. Content serialized or converted into fraction.</returns>
        private string FormatTagRational(PropertyItem propItem, int formatInstr)
        {
            string result = string.Empty;
            for (int Off = 0; Off < propItem.Len; Off += BYTEJUMP_RATIONAL)
            {
                // Each rational takes 8 bytes: the numerator, then the denominator at offset + 4.
                UInt32 num = BitConverter.ToUInt32(propItem.Value, Off);
                UInt32 den = BitConverter.ToUInt32(propItem.Value, Off + 4);

                // do we need to convert the binary stored to a fraction?
                if (formatInstr == FormatInstructionFraction)
                {
                    //  yes - if we have formatInstr == FormatInstructionFraction
                    UFraction f = new UFraction(num, den);
                    // With the fraction instruction no decimal form is produced; for example,
                    // 1/250 stays "1/250".
                    result += f.ToString();
                }
                else
                {
                    // convert to double by default
                    // see "How to get Exif tags in .NET using System.Drawing.Image class" in http://www.codeproject.com/csharp/JpegMetaEx.asp
                    double res;
                    if (den == 0)
                    {
                        // A zero denominator gives 0 and prints "0.0" instead of dividing by zero.
                        res = 0;
                    }
                    else
                    {
                        res = ((double)num) / ((double)den);
                    }

                    // The format keeps at least one and at most five decimals. For example, 28/10
                    // gives "2.8", 2/1 gives "2.0" and 1/3 gives "0.33333". The separator follows
                    // the current culture.
                    result += res.ToString(DOUBLETYPE_FORMAT);
                }

                // add space to every item except the last one
                if (Off + BYTEJUMP_RATIONAL < propItem.Len)
                {
                    result += " ";
                }
            }

            return result;
        }

        /// <summary>
        /// Formats a Undefined (8-bit byte) type object
        /// </summary>
        /// <param name="propItem">Object to be formatted</param>
        /// <param name="formatInstr">Format instruction, acceptable values are FormatInstructionAllChar and FormatInstructionNone.</param>
        /// <returns>A string with type formatted according to internal classe specification.</returns>
        private string FormatTagUndefined(PropertyItem propItem, int formatInstr)
        {
            string result;

            // Check for special cases, UserComments
            if (propItem.Id == (int)PropertyTags.PropertyTagExifUserComment)
            {
                ASCIIEncoding enc = new ASCIIEncoding();
                // The user comment branch is chosen by Id, whatever the instruction.
                string withCode = enc.GetString(propItem.Value, 0, propItem.Len);
                // remove the code in the beginning of the string (8 char)
                result = withCode.Remove(0, 8);
            }
            else if (formatInstr == FormatInstructionAllChar)
            {
                ASCIIEncoding enc = new ASCIIEncoding();
                // ASCIIEncoding is used here too, so bytes above 127 still come out as '?'.
                result = enc.GetString(propItem.Value, 0, propItem.Len);
            }
            else
            {
                // Any other undefined data is shown as hyphen-separated hex, as for bytes.
                result = BitConverter.ToString(propItem.Value, 0, propItem.Len);
            }

            return result;
        }

        /// <summary>
        /// Formats an Signed Long (32-bit int) type object
        /// </summary>
        /// <param name="propItem">Object to be formatted</param>
        /// <param name="formatInstr">Format instruction, acceptable value is FormatInstructionNone</param>
        /// <returns>A string with type formatted according to internal classe specification.</returns>
        private string FormatTagSLong(PropertyItem propItem, int formatInstr)
        {
            string temp;
            string result = string.Empty;
            for (int Off = 0; Off < propItem.Len; Off += BYTEJUMP_SLONG)
            {
                // Read as signed, so bytes FF FF FF FF give "-1" instead of 4294967295.
                Int32 val = BitConverter.ToInt32(propItem.Value, Off);
                temp = val.ToString();
                result += temp;

                // add space to every item except the last one
                if (Off + BYTEJUMP_SLONG < propItem.Len)
                {
                    result += " ";
                }
            }

            return result;
        }

        /// <summary>
        /// Formats a Signed Rational (2 signed longs) type object
        /// </summary>
        /// <param name="propItem">Object to be formatted</param>
        /// <param name="formatInstr">Format instruction, acceptable values is FormatInstructionNone and FormatInstructionFraction</param>
        /// <returns>A string with type formatted according to internal classe specification. Contend serialized or converted into fraction.</returns>
        private string FormatTagSRational(PropertyItem propItem, int formatInstr)
        {
            string result = string.Empty;
            for (int Off = 0; Off < propItem.Len; Off += BYTEJUMP_SRATIONAL)
            {
                Int32 num = BitConverter.ToInt32(propItem.Value, Off);
                // As with unsigned rationals, 8 bytes per entry with the denominator at offset +
                // 4.
                Int32 den = BitConverter.ToInt32(propItem.Value, Off + 4);

                if (formatInstr == FormatInstructionFraction)
                {
                    Fraction f = new Fraction(num, den);
                    // Fraction keeps the sign on the numerator; for example, (1,-3) prints "-1/3".
                    result += f.ToString();
                }
                else
                {
                    // convert to double by default
                    // see "How to get Exif tags in .NET using System.Drawing.Image class" in http://www.codeproject.com/csharp/JpegMetaEx.asp
                    double res;
                    if (den == 0)
                    {
                        // A zero denominator prints "0.0", the same as in FormatTagRational.
                        res = 0;
                    }
                    else
                    {
                        res = ((double)num) / ((double)den);
                    }

                    result += res.ToString(DOUBLETYPE_FORMAT);
                }

                // add space to every item except the last one
                if (Off + BYTEJUMP_SRATIONAL < propItem.Len)
                {
                    result += " ";
                }
            }

            return result;
        }
        #endregion
    }
}
