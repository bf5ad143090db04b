using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;
using WizardClassLibrary;

namespace VALVOBEX.Therma.Image
{
    /// <summary>
    /// This class represents a EXIF dictionary
    /// </summary>
    public class ExifDictionary : DictionaryBase
    {
        /// <summary>
        /// Indexer for getting and setting exif values
        /// </summary>
        public string this[int key]
        {
            // Keys are PropertyItem ids as plain ints. Reading a key that is absent returns null
            // from the underlying Hashtable instead of throwing. Callers that need an empty string
            // for a missing tag use ExifExtractor.GetExifData.
            get { return (string)Dictionary[key]; }
            // Setting through the indexer adds the key or replaces its value, whereas Add throws
            // on a key that is already present.
            set { Dictionary[key] = value; }
        }

        /// <summary>
        /// Gets a ICollection with all keys
        /// </summary>
        public ICollection Keys
        {
            // Keys and Values come back in Hashtable order, which is neither tag order nor
            // insertion order. Sort them if the display order matters.
            get { return (Dictionary.Keys); }
        }

        /// <summary>
        /// Gets a ICollection with all values
        /// </summary>
        public ICollection Values
        {
            get { return (Dictionary.Values); }
        }

        /// <summary>
        /// Adds an EXIF value to the dictionary.
        /// </summary>
        /// <param name="key">
        /// A key from the PropertyTags enum.
        /// </param>
        /// <param name="value">
        /// The value adds to the dictionary
        /// </param>
        public void Add(int key, string value)
        {
            // Throws ArgumentException if the key is already present. ExtractExifData relies on
            // ids being unique within one image.
            Dictionary.Add(key, value);
        }

        /// <summary>
        /// Determines whether the ExifDictionary contains a specific key.
        /// </summary>
        /// <param name="key">
        /// The identifier from the PropertyTags enum to be located in the ExifDictionary
        /// </param>
        public bool Contains(int key)
        {
            // The key is boxed as int. A boxed PropertyTags value never equals a boxed int, so
            // lookups must pass the id cast to int, as GetExifData does.
            return (Dictionary.Contains(key));
        }

        /// <summary>
        /// Removes the element with the specific key from the ExifDictionary
        /// </summary>
        /// <param name="key">
        /// The identifier from the PropertyTags enum to be removed in the ExifDictionary
        /// </param>
        public void Remove(int key)
        {
            // Removing a key that is not present does nothing and does not throw.
            Dictionary.Remove(key);
        }
    }

    ///<summary>
    /// This class extracts the Exif data from an image and formats
    /// the values as human readable strings.
    ///</summary>
    public class ExifExtractor : ICloneable 
    {     
        #region Constants
            /// <summary>
            /// The Fraction Format to use when a double value 
            /// needs to be converted to a string
            /// </summary>
            public const string DOUBLETYPE_FORMAT = "0.0####";
        #endregion

        #region Public enums
        /// <summary>
        /// Different types of Exif tags
        /// </summary>
        public enum PropertyTags 
        {
            /// <summary>Indicates the version of <B>GPSInfoIFD</B>. The version is given as 2.0.0.0. This tag is
            /// mandatory when <B>GPSInfo</B> tag is present. (GPSTag = 0)
            /// </summary>
            PropertyTagGpsVer						=0x0000,			// GPS tag version
                
                /// <summary>Indicates whether the latitude is north or south latitude. The ASCII value 'N' indicates north
                /// latitude, and 'S' is south latitude.(GPSTag = 1)</summary>
                PropertyTagGpsLatitudeRef				=0x0001,			// North or South Latitude

                /// <summary>Indicates the latitude. The latitude is expressed as three RATIONAL values giving the degrees, 
                /// minutes, and seconds, respectively. When degrees, minutes and seconds are expressed, the format is 
                /// dd/1,mm/1,ss/1. When degrees and minutes are used and, for example, fractions of minutes are given up to 
                /// two decimal places, the format is dd/1,mmmm/100,0/1. (GPSTag = 2) </summary>
                PropertyTagGpsLatitude					=0x0002,			// Latitude

                /// <summary>Indicates whether the longitude is east or west longitude. ASCII 'E' indicates east longitude,
				/// and 'W' is west longitude.(GPSTag = 3). 
				/// </summary>
				PropertyTagGpsLongitudeRef				=0x0003,			// East or West Longitude

				/// <summary>Indicates the longitude. The longitude is expressed as three RATIONAL values giving the degrees, 
				/// minutes, and seconds, respectively. When degrees, minutes and seconds are expressed, the format is 
				/// ddd/1,mm/1,ss/1. When degrees and minutes are used and, for example, fractions of minutes are given up to 
				/// two decimal places, the format is ddd/1,mmmm/100,0/1. (GPSTag = 4) </summary>
				PropertyTagGpsLongitude					=0x0004,			// Longitude

				/// <summary>Indicates the altitude used as the reference altitude. If the reference is sea level and the
				/// altitude is above sea level, 0 is given. If the altitude is below sea level, a value of 1 is given and 
				/// the altitude is indicated as an absolute value in the GSPAltitud tag. The reference unit is meters. Note 
				/// that this tag is BYTE type, unlike other reference tags. (GPSTag = 5) </summary>
				PropertyTagGpsAltitudeRef				=0x0005,			// Altitude reference

				/// <summary>Indicates the altitude based on the reference in GPSAltitudeRef. Altitude is expressed as one 
				/// RATIONAL value. The reference unit is meters. (GPSTag = 6) </summary>
				PropertyTagGpsAltitude					=0x0006,			// Altitude

				/// <summary>Indicates the time as UTC (Coordinated Universal Time). TimeStamp is expressed as three 
				/// RATIONAL values giving the hour, minute, and second. (GPSTag = 7) </summary>
				PropertyTagGpsGpsTime					=0x0007,			// GPS time (atomic clock)

				/// <summary>Indicates the GPS satellites used for measurements. This tag can be used to describe the number 
				/// of satellites, their ID number, angle of elevation, azimuth, SNR and other information in ASCII 
				/// notation. The format is not specified. If the GPS receiver is incapable of taking measurements,
				/// value of the tag is set to NULL. (GPSTag = 8) </summary>
				PropertyTagGpsGpsSatellites				=0x0008,			// GPS satellites used for measurement

				/// <summary>Indicates the status of GPS receiver when the image is recorded. "A" means measurement is in 
				/// progress, and "V" means the measurement is interrupted. (GPSTag = 9)</summary>
				PropertyTagGpsGpsStatus					=0x0009,			// GPS receiver status

				/// <summary>Indicates the GPS measurement mode. "2" means two-dimensional measurement and "3" means 
				/// three-dimensional measurement is in progress. (GPSTag = 10) </summary>
				PropertyTagGpsGpsMeasureMode			=0x000a,			// GPS measurement mode

				/// <summary>Indicates the GPS DOP (data degree of precision). An HDOP value is written during one-dimensional 
				/// measurement, and PDOP during three-dimensional measurement. (GPSTag = 11)</summary>
				PropertyTagGpsGpsDop					=0x000b,			// Measurement precision

				/// <summary>Indicates the unit used to express the GPS receiver speed of movement. "K" "M" and "N" represents
				/// kilometers per hour, miles per hour, and knots. (GPSTag = 12)</summary>
				PropertyTagGpsSpeedRef					=0x000c,			// Speed unit

				/// <summary>Indicates the speed of GPS receiver movement. (GPSTag = 13)</summary>
				PropertyTagGpsSpeed						=0x000d,			// Speed of GPS receiver

				/// <summary>Indicates the reference for giving the direction of GPS receiver movement. "T" denotes true
				/// direction and "M" is magnetic direction. (GPSTag = 14) </summary>
				PropertyTagGpsTrackRef					=0x000e,			// Reference for direction of movement

				/// <summary>Indicates the direction of GPS receiver movement as a ranging from 0.00 to 359.99. (GPSTag = 15)
				/// </summary>
				PropertyTagGpsTrack						=0x000f,			// Direction of movement

				/// <summary>Indicates the reference for giving the direction of the image when it is captured. "T" denotes
				/// true direction and "M" is magnetic direction.(GPSTag = 16) </summary>
				PropertyTagGpsImgDirRef					=0x0010,			// Reference for direction of image

				/// <summary>Indicates the direction of the image when it was captured as a ranging of from 0.00 to
				/// 359.99. (GPSTag = 17) </summary>
				PropertyTagGpsImgDir					=0x0011,			// Direction of image

				/// <summary>Indicates the geodetic survey data used by the GPS receiver. If the survey data is restricted 
				/// to Japan, the value of this tag is "TOKYO" or "WGS-84"(GPSTag = 18) </summary>
				PropertyTagGpsMapDatum					=0x0012,			// Geodetic survey data used

				/// <summary> Indicates whether the latitude of the destination point is north or south latitude. The ASCII 
				/// value "N" indicates north latitude, and "S" is south latitude. (GPSTag = 19).</summary>
				PropertyTagGpsDestLatRef				=0x0013,			// Reference for latitude

				/// <summary>Indicates the latitude of the destination point. The latitude is expressed as three RATIONAL 
				/// values giving the degrees, minutes, and seconds, respectively. If latitude is expressed as degrees, 
				/// minutes and seconds, a typical format would be dd/1, mm/1, ss/1. When degrees and minutes are used and, 
				/// for example, fractions of minutes are given up to two decimal places, the format would be dd/1, mmmm/100, 
				/// 0/1. (GPSTag = 20).</summary>
				PropertyTagGpsDestLat					=0x0014,			// Latitude of destination

				/// <summary>Indicates whether the longitude of the destination point is east or west longitude. ASCII "E" 
				/// indicates east longitude, and "W" is west longitude. (GPSTag = 21).</summary>
				PropertyTagGpsDestLongRef					=0x0015,		    // Reference for longitude of destination
		        
				/// <summary>Indicates the longitude of the destination point. The longitude is expressed as three RATIONAL 
				/// values giving the degrees, minutes, and seconds, respectively. If longitude is expressed as degrees, minutes and seconds, a typical format would be ddd/1, mm/1, ss/1. When degrees and minutes are used and, for example, fractions of minutes are given up to two decimal places, the format would be ddd/1, mmmm/100, 0/1. (GPSTag = 22). </summary>
				PropertyTagGpsDestLong					=0x0016,		    // Longitude of destination

				/// <summary>Indicates the reference used for giving the bearing to the destination point. "T" denotes true direction and "M" is  magnetic direction. (GPSTag = 23)</summary>
				PropertyTagGpsDestBearRef				=0x0017,			// Reference for bearing of destination

				/// <summary>Indicates the bearing to the destination point as a ranging of from 0.00 to 359.99. (GPSTag = 24). </summary>
				PropertyTagGpsDestBear					=0x0018,			// Bearing of destination

				/// <summary>Indicates the unit used to express the distance to the destination point. "K" "M" and "N" represents kilometers, miles, and knots. (GPSTag = 25)</summary>
				PropertyTagGpsDestDistRef				=0x0019,			// Reference for distance to destination

				/// <summary>Indicates the distance to the destination point. (GPSTag = 26)</summary>
				PropertyTagGpsDestDist					=0x001a,			// Distance to destination

				/// <summary>A general indication of whether or not this data is subset of a larger data.
				/// General purpose bitmask flags. Bit 0 (LSB) Reduced image (eg thumbnail) Bit 1 Document
				/// with multi-page context - could be image or text. Bit 2 Image is a "transparency mask".
				/// Bits 3-31 Reserved; set to zero</summary>
				PropertyTagNewSubfileType				=0x00fe,			// Subfile data descriptor

				/// <summary>A general indication of the kind of data contained in this subfile.
				/// 1 = full resolution image data ("primary subfile")
				/// 2 = reduced resolution image data ("thumbnail")
				/// 3 = a single page of a multi-page image ("Page x out of n pages")
				/// </summary>
				PropertyTagSubfileType					=0x00ff,			// Subfile data descriptor

				/// <summary>Indicates the image width. PropertyTagImageWidth can be of either SHORT or LONG type.</summary>
				PropertyTagImageWidth					=0x0100,			// Image width

				/// <summary>Indicates the image height. PropertyTagImageHeight can be of either SHORT or LONG type.</summary>
				PropertyTagImageHeight					=0x0101,			// Image height

				/// <summary>Indicates the number of bits per color component. The default value is 8 bits per color 
				/// component. Each component could be represented by more or fewer than 8 bits according to the value of the
				/// tag TypePropertyTagBitsPerSample. </summary>
				PropertyTagBitsPerSample				=0x0102,			// Number of bits per component

				/// <summary>Indicates the compression algorithms used to compress the image. Currently, PropertyTagCompression
				/// is limited either to 1 (uncompressed) or 6 (JPEG compression). The default value is 1. When 
				/// PropertyTagCompression value is 6, the PropertyTagStripOffsets value points to the start of the JPEG 
				/// stream for the image. </summary>
				PropertyTagCompression					=0x0103,			// Compression scheme

				/// <summary>Indicates the color space of the image data components. The following list defines the color 
				/// space for each value:
				/// 0: WhiteIsZero
				/// 1: BlackIsZero
				/// 2: RGB
				/// 3: Paletted color
				/// 4: Transparency mask
				/// 5: Seperated (usually CMYK)
				/// 6: YCbCr
				/// 8: CIE L*a*b
				/// Because PropertyTagPhotometricInterp is an array property, multiple color spaces can be defined within the 
				/// same image.</summary>
				PropertyTagPhotometricInterp			=0x0106,			// Pixel composition

				/// <summary>Indicates the thresholding technique used to convert gray-scale data to bilevel data.
				/// GDI+ does not compress bitmaps into bilevel image formats, so this tag is never present.
				/// </summary>
				PropertyTagThreshHolding				=0x0107,			// Thresholding used on data

				/// <summary>Indicates the width (in pixels) of the dithering or halftoning matrix cell used to compress
				/// bilevel images. GDI+ does not compress bitmaps into bilevel image formats, so this tag is never 
				/// present.</summary>
				PropertyTagCellWidth					=0x0108,			// Dithering matrix width

				/// <summary>Indicates the height (in pixels) of the dithering or halftoning matrix cell used to compress
				/// bilevel images. GDI+ does not compress bitmaps into bilevel image formats, so this tag is never  
				/// present.</summary>
				PropertyTagCellHeight					=0x0109,			// Dithering matrix height

				/// <summary>Indicates the logical order of bits within a byte. PropertyTagFillOrder can be either 1 (high 
				/// order to low order) or 2 (low order to high order). GDI+ does not support 2 bits in a byte, so this 
				/// tag is never present. </summary>
				PropertyTagFillOrder					=0x010a,			// Data order

				/// <summary>Indicates the name of the document from which this image was scanned. </summary>
				PropertyTagDocumentName					=0x010d,			// Name of document which holds for this image

				/// <summary>Indicates the image title.</summary>
				PropertyTagImageDescription				=0x010e,			// Image title   

				/// <summary>Indicates the scanner manufacturer.</summary>
				PropertyTagEquipMake					=0x010f,			// Scanner manufacturer

				/// <summary>Indicates the scanner model name or number.</summary>
				PropertyTagEquipModel					=0x0110,			// Scanner model name/number
				/// <summary>
				/// Member values are the raw tag ids that FormatValue and GetExifData compare with
				/// PropertyItem.Id. Changing a number breaks every lookup by that member.
				/// </summary>
				PropertyTagStripOffsets					=0x0111,			// Offsets to data strips

				/// <summary>Indicates the orientation of the image.</summary>
				PropertyTagOrientation					=0x0112,			// Image orientation

				/// <summary>Indicates the number of color components per pixel. The default value is 3. </summary>
				PropertyTagSamplesPerPixel				=0x0115,			// Samples per pixel

				/// <summary>Indicates the number of rows (pixels) per strip of data.
				/// Strip - data that are stored as a separate chunk in the TIFF file. Unit : pixel</summary>
				PropertyTagRowsPerStrip					=0x0116,			// Rows per strip of data

				/// <summary>Indicates the total number of bytes in each strip. By default, the compressed size (in 
				/// bytes) is recorded for each strip of compressed data. </summary>
				PropertyTagStripBytesCount				=0x0117,			// Strip byte counts

				/// <summary>Unit : pixel</summary>
				PropertyTagMinSampleValue				=0x0118,			// Minimum color component value

				/// <summary>Indicates the maximum color component value. The default value is (2^BitsPerSample - 1).</summary>
				PropertyTagMaxSampleValue				=0x0119,			// Maximum color component value

				/// <summary>Unit : resolution</summary>
				PropertyTagXResolution					=0x011a,			// Horizontal resolution in pixels per unit

				/// <summary>Unit : resolution</summary>
				PropertyTagYResolution					=0x011b,			// Vertical resolution in pixels per unit

				/// <summary>Indicates how the component data is stored. The component data can be stored chunky or planar 
				/// format in TypePropertyTagPlanarConfig. The default value is 1(chunky).</summary>
				PropertyTagPlanarConfig					=0x011c,			// Component configuration

				/// <summary>Indicates the page title.</summary>
				PropertyTagPageName						=0x011d,			// Page name

				/// <summary>Indicates the page offset</summary>
				PropertyTagXPosition					=0x011e,			// X position of image

				/// <summary>Indicates the page offset.</summary>
				PropertyTagYPosition					=0x011f,			// Y position of image

				/// <summary>start of ununsed image data</summary>
				PropertyTagFreeOffset					=0x0120,			// Free offset in file

				/// <summary>number of bytes for unused image data area</summary>
				PropertyTagFreeByteCounts				=0x0121,			// Free byte counts

				/// <summary>Indicates the precision of the values given in the tag
				/// PropertyTagGrayResponseUnit. The following defines the precision for each value:
				/// 0: min(values), inf(units of 10^-1), output device with 1 probability
				/// 1: min(values), inf(units of 10^-2), output device with 1 probability
				/// 2: min(values), inf(units of 10^-3), output device with 1 probability
				/// 3: min(values), inf(units of 10^-4), output device with 1 probability
				/// 4: min(values), inf(units of 10^-5), output device with 1 probability
				/// </summary>
				PropertyTagGrayResponseUnit				=0x0122,			// Gray scale response unit

				/// <summary>Indicates the response curve for gray-scale or color data.
				/// This specifies the set of relative response values for all gray level values or all valid pixel values </summary>
				PropertyTagGrayResponseCurve			=0x0123,			// Gray scale response curve 

				/// <summary>Indicates whether the image has EOLs(end of lines), RTCs(return to control), and the 
				/// existence of each fill bit. EOL is the code word to indicate eol during 1-dimensional encoding.
				/// If value is 0, it indicates default value.
				/// If value != 0, for Bit 0 & Bit 1, if Bit 0 is 0, there's no eol. If Bit 0 is 1, there' eol at the end of 
				/// each row. Bit 1 is set then a RTC is output at the end of each image. RTCs appear afer an optional EOL 
				/// following the last row of the image. This is 12 consecutive EOL bit sequence. For Bit 2 & Bit 3 case, 
				/// set to 1 if a fill bit could be inserted before an EOL(if this requested by the encoding device).
				/// default: 0</summary>
				PropertyTagT4Option						=0x0124,			// Options for Group 3 Fax compression
				PropertyTagT6Option						=0x0125,			// Options for Group 4 Fax compression

				/// <summary>Indicates the unit for measuring PropertyTagXResolution and PropertyTagYResolution.
				/// This value is given in the form of one of the following numbers:
				/// 1: there is no absolute unit of measurement. Used for images that may have a nonsquare aspect ratio, but
				/// no meaningful x by y dimensions.
				/// 2: inch
				/// 3: centimeter.
				/// default: 2</summary>
				PropertyTagResolutionUnit				=0x0128,			// Unit of X and Y resolution

				/// <summary>Indicates the page number of the page from which this image was scanned.
				/// PropertyTagPageNumber can specify the page numbers when multiple pages are scanned.  </summary>
				PropertyTagPageNumber					=0x0129,			// Page number of page from which image is scanned

				/// <summary>Indicates the transfer function for the image.</summary>
				PropertyTagTransferFunction				=0x012d,			// Transfer function

				/// <summary>Indicates the name and version of the software used to create the image. The software must write
				/// the null character as the final byte of the string. </summary>
				PropertyTagSoftwareUsed					=0x0131,			// Software used

				/// <summary>Indicates the date and time of image creation. It is in the format of "YYYY:MM:DD HH:MM:SS", 
				/// with hours like those on a 24-hour clock. PropertyTagDateTime must have 20 bytes, including null 
				/// termination. When the date and time are unknown, all the character spaces except colons (":") should be 
				/// filled with blank. In this case, the string length must be 20. </summary>
				PropertyTagDateTime						=0x0132,			// Date and time of image creation

                /// <summary>This tag records name of artist. </summary> 
                PropertyTagArtist                       =0x013b,            // Person who created the image

                /// <summary>Indicates the computer used to create the image. The software must write the null character
				/// as the final byte of the string.</summary>
				PropertyTagHostComputer					=0x013c,			// Computer/operating system

				/// <summary>Indicates a predictor algorithm for TIFF LZW compressed image data.
				/// No prediction scheme used = 1
				/// Horizontal differencing = 2</summary>
				PropertyTagPredictor					=0x013d,			// Predictor Algorithm

				// Because PropertyTagIWhitePoint is an array property, X preceedes Y and Y preceedes Z.
				PropertyTagWhitePoint					=0x013e,			// White point chromaticity

				/// <summary>Indicates the chromaticities of the primaries of the image. This value is described by 
				/// CIE XYZ specification. Because PropertyTagPrimaryChromaticities is an array property,  X of Red, Y of Red,
				/// X of Green, Y of Green, X of Blue and Y of Blue are defined in this order.</summary>
				PropertyTagPrimaryChromaticities		=0x013f,			// Primary chromaticities

				/// <summary>Contains a color map for indexed images. The color map is defined as Red First, Green Second 
				/// and Blue Third.</summary>
				PropertyTagColorMap						=0x0140,			// Color map

				/// <summary>Indicates the halftoning technique used to create the image data. 
				/// No halftone information available = NULL
				/// Prepared by an artist = 1
				/// Prepared by closest fit from a library of dot patterns = 2
				/// Prepared by an artist with the assistance of automated tools = 3
				///</summary>
				PropertyTagHalftoneHints				=0x0141,			// Halftone hints

				/// <summary>Indicates the width of a tile in a tiled TIFF image.</summary>
				PropertyTagTileWidth					=0x0142,			// Tile width

				/// <summary>Indicates the height of a tile in a tiled TIFF image.</summary>
				PropertyTagTileLength					=0x0143,			// Tile length
				PropertyTagTileOffset					=0x0144,			// Tile offset
				PropertyTagTileByteCounts				=0x0145,			// Tile byte count

				/// <summary>Indicates the set of inks used in a separated (PhotometricInterpretation=5) image.
				/// 1 = CMYK. (US)
				/// 2 = Specificed by InkNames tag, or up to 254 ASCII strings in a single ASCIIZ buffer. </summary>
				PropertyTagInkSet						=0x014c,			// Types of inks or other color components

				/// <summary>Specifies a list of ink names, typically C, M, Y, K.
				/// These ink names must be concatenated and the concatenated string must be delimited by single ASCII 
				/// null characters. This tag is used only when PropertyTagInkSet is 2.</summary>
				PropertyTagInkNames						=0x014d,			// Ink names

				/// <summary>Indicates the total number of inks. </summary>
				PropertyTagNumberOfInks					=0x014e,			// Total number of inks

				PropertyTagDotRange						=0x0150,			// Dot range
				PropertyTagTargetPrinter				=0x0151,			// Characteristics of printer

				/// <summary>Indicates the number of supplementary color components per pixel. Assuming that the count of the 
				/// corresponding TypePropertyTagBitsPerSample value is N, PropertyTagExtraSamples allows for one of the following:
				/// 1 (unspecified data) 
				/// 2 (associated alpha data)
				/// 3 (unassociated alpha data) 
				/// 4 + n (custom)
				/// If an extra sample is of type custom (type of 4 or greater), its profile must be defined by the 
				/// PropertyTagICCProfile tag. The number of extra samples must be one less than the TypeSamplesPerPixel.
				/// </summary>
				PropertyTagExtraSamples					=0x0152,			// Number of extra samples

				/// <summary>Indicates the sample format of each pixel in the image data.
				/// 1 = indicates unsigned integer
				/// 2 = signed integer
				/// 3 = floating point (IEEE)
				/// 4 = undefined
				/// PropertyTagSampleFormat can have only one value per image, not one value per component.
				/// If this tag is not present, the value is assumed to be unsigned integer format. </summary>
				PropertyTagSampleFormat					=0x0153,			// Format of each sample

				/// <summary>Indicates the minimum value of each component. </summary>
				PropertyTagSMinSampleValue				=0x0154,			// Minimum sample value

				// <summary>Indicates the maximum value of each component.</summary>
				PropertyTagSMaxSampleValue				=0x0155,			// Maximum sample value

				/// <summary>Expands the dynamic range of the quantized signal.</summary>
				PropertyTagTransferRange				=0x0156,			// Transfer range

				/// <summary>Specifies the process used in the JPEG compression. </summary>
				PropertyTagJPEGProc						=0x0200,			// JPEG processing algorithm

				/// <summary>Indicates the start of the compressed data assuming that the compression process is 
				/// TypePropertyTagJPEGProc. StripOffsets for field JPEG process value are ignored.</summary>
				PropertyTagJPEGInterFormat				=0x0201,			// Pointer to SOI marker

				/// <summary>Indicates the size of the compressed data assuming that the compression process is equal to 
				/// TypePropertyTagJPEGProc. </summary>
				PropertyTagJPEGInterLength				=0x0202,			// JFIF interchange format length

				/// <summary>Indicates the number of MCUs (minimum compression unit) between restart markers.</summary>
				PropertyTagJPEGRestartInterval			=0x0203,			// Restart interval length  

				/// <summary>Indicates the predictor used for lossless compression for each component. Each table contains 
				/// the predictor values for all of the components. This sequence must be the same for all the tables. For 
				/// example, the sequence can be R, G, B for the first table, then R, G, B for the second table, and so on. 
				/// For each component, one of the seven predictors (selection values 1 to 7) can be selected.</summary>
				PropertyTagJPEGLosslessPredictors		=0x0205,			// Lossless proces

				/// <summary>Indicates the point transform used for lossless compression for each component. Each table 
				/// contains the point transform values for all of the components. This sequence must be the same for all 
				/// tables. Point transform is the Pt value described bit JPEG specification. </summary>
				PropertyTagJPEGPointTransforms			=0x0206,			// Point transform

				/// <summary>Specifies the start of the quantization tables for each component. </summary>
				PropertyTagJPEGQTables					=0x0207,			// Q tables

				/// <summary>Specifies the start of the Huffman encoding table for DC value of each component. </summary>
				PropertyTagJPEGDCTables					=0x0208,			// DC tables

				/// <summary>Specifies the start of the Huffman encoding table for AC value of each component. </summary>
				PropertyTagJPEGACTables					=0x0209,			// AC tables

				/// <summary>Indicates the matrix coefficients for the transformation between red, green, blue and luminance
				/// and two chrominance signals.</summary>
				PropertyTagYCbCrCoefficients			=0x0211,			// YCbCr coefficients

				/// <summary>Indicates the sampling ratio of chrominance components to luminance components for a TIFF 
				/// image whose PropertyTagPhotometricInterp value is YCbCr value. Y preceedes Cb followed by Cr value. Each 
				/// pixel value in the image must be greater than 0. Image width must be an integral multiple of subsampling 
				/// value in the Y direction. Image height must be an integral multiple of the subsampling value in the Y 
				/// direction. The following lists show each type of subsampling pattern. With subsampling for Y : Cb : Cr,
				/// the subsampling value for the first component is 1. </summary>
				PropertyTagYCbCrSubsampling				=0x0212,			// YCbCr subsampling factors

				/// <summary>Indicates whether data at each pixel position is cosited (a color difference coding technique).
				/// If PropertyTagYCbCrPositioning is "centered," the chrominance values are placed in the same position inside 
				/// the pixel regardless of the position of the luminance signal in the pixel. If it is "cosited," the 
				/// chrominance values are placed at the same position as one of the luminance values. The position is at the 
				/// upper left when cosited. </summary>
				PropertyTagYCbCrPositioning				=0x0213,			// YCbCr positioning

				/// <summary>Specifies a pair of headroom/footroom image codings in the following sequence:
				/// 
				/// Reference BlackR, ReferenceWhiteR
				/// Reference BlackG, ReferenceWhiteG
				/// Reference BlackB, ReferenceWhiteB
				/// Reference Black Y, Reference White Y
				/// Reference Black Cb, Reference White Cb
				/// Reference Black Cr, Reference White Cr</summary>
				PropertyTagREFBlackWhite				=0x0214,			// Colorimetry reference
                
				/// <summary>Indicates the gamma value of the image.</summary>
				PropertyTagGamma						=0x0301,			// Gamma indirect size

				/// <summary>Expands the signal range of the quantized signal for a color image. 
				/// Each value of ICC profile descriptor is described in ICC profile (international consortium profile, color
				/// profile).</summary>
				PropertyTagICCProfileDescriptor			=0x0302,			// ICC profile descriptor

				/// <summary>If an application supports Version 2.0 or later, the dithering or halftoning method used in an 
				/// sRGB image can be specified.
				/// Following defines how every method is indicated:
				/// 0: Perceptual
				/// 1: Relative colorimetric
				/// 2: Saturation
				/// 3: Absolute colorimetric</summary>
				PropertyTagSRGBRenderingIntent			=0x0303,			// SRGB rendering intent

				/// <summary>Indicates the title of the image.</summary>
				PropertyTagImageTitle					=0x0320,			// Image title

				/// <summary>
				/// Ids from 0x5001 to 0x5113 are GDI+'s own property tags rather than TIFF or EXIF
				/// tags. They are listed here without summaries.
				/// </summary>
				PropertyTagResolutionXUnit				=0x5001,
				PropertyTagResolutionYUnit				=0x5002,
				PropertyTagResolutionXLengthUnit		=0x5003,
				PropertyTagResolutionYLengthUnit		=0x5004,
				PropertyTagPrintFlags					=0x5005,
				PropertyTagPrintFlagsVersion			=0x5006,
				PropertyTagPrintFlagsCrop				=0x5007,
				PropertyTagPrintFlagsBleedWidth			=0x5008,
				PropertyTagPrintFlagsBleedWidthScale	=0x5009,
				PropertyTagHalftoneLPI					=0x500A,
				PropertyTagHalftoneLPIUnit				=0x500B,
				PropertyTagHalftoneDegree				=0x500C,
				PropertyTagHalftoneShape				=0x500D,
				PropertyTagHalftoneMisc					=0x500E,
				PropertyTagHalftoneScreen				=0x500F,
				PropertyTagJPEGQuality					=0x5010,
				PropertyTagGridSize						=0x5011,
				PropertyTagThumbnailFormat				=0x5012,
				PropertyTagThumbnailWidth				=0x5013,
				PropertyTagThumbnailHeight				=0x5014,
				PropertyTagThumbnailColorDepth			=0x5015,
				PropertyTagThumbnailPlanes				=0x5016,
				PropertyTagThumbnailRawBytes			=0x5017,
				PropertyTagThumbnailSize				=0x5018,
				PropertyTagThumbnailCompressedSize		=0x5019,
				PropertyTagColorTransferFunction		=0x501A,
				PropertyTagThumbnailData				=0x501B,    // RAW thumbnail bits in JPEG format or RGB format depends on TypePropertyTagThumbnailFormat

				// Thumbnail related tags
				PropertyTagThumbnailImageWidth      =0x5020,    // Thumbnail width
				PropertyTagThumbnailImageHeight     =0x5021,    // Thumbnail height
				PropertyTagThumbnailBitsPerSample   =0x5022,    // Number of bits per component
				PropertyTagThumbnailCompression     =0x5023,    // Compression Scheme
				PropertyTagThumbnailPhotometricInterp=0x5024,   // Pixel composition
				PropertyTagThumbnailImageDescription=0x5025,    // Image Tile
				PropertyTagThumbnailEquipMake       =0x5026,    // Manufacturer of Image Input equipment
				PropertyTagThumbnailEquipModel      =0x5027,    // Model of Image input equipment
				PropertyTagThumbnailStripOffsets    =0x5028,    // Image data location
				PropertyTagThumbnailOrientation     =0x5029,    // Orientation of image
				PropertyTagThumbnailSamplesPerPixel =0x502A,    // Number of components
				PropertyTagThumbnailRowsPerStrip    =0x502B,    // Number of rows per strip
				PropertyTagThumbnailStripBytesCount =0x502C,    // Bytes per compressed strip
				PropertyTagThumbnailResolutionX     =0x502D,    // Resolution in width direction
				PropertyTagThumbnailResolutionY     =0x502E,    // Resolution in height direction
				PropertyTagThumbnailPlanarConfig    =0x502F,    // Image data arrangement
				PropertyTagThumbnailResolutionUnit  =0x5030,    // Unit of X and Y Resolution
				PropertyTagThumbnailTransferFunction=0x5031,    // Transfer function
				PropertyTagThumbnailSoftwareUsed    =0x5032,    // Software used
				PropertyTagThumbnailDateTime        =0x5033,    // File change date and time
				PropertyTagThumbnailArtist          =0x5034,    // Person who created the image
				PropertyTagThumbnailWhitePoint      =0x5035,    // White point chromaticity
				PropertyTagThumbnailPrimaryChromaticities
                                                    =0x5036,    // Chromaticities of primaries
				PropertyTagThumbnailYCbCrCoefficients
                                                    =0x5037,    // Color space transforma-tion coefficients
				PropertyTagThumbnailYCbCrSubsampling
                                                    =0x5038,    // Subsampling ratio of Y to C
				PropertyTagThumbnailYCbCrPositioning
                                                    =0x5039,    // Y and C position
				PropertyTagThumbnailRefBlackWhite   =0x503A,    // Pair of black and white reference values
				PropertyTagThumbnailCopyRight       =0x503B,    // CopyRight holder

				/// <summary>
				/// FormatValue gives these tables no special instruction, so they are formatted
				/// only by the type GDI+ reports for them.
				/// </summary>
				PropertyTagLuminanceTable			=0x5090,
				PropertyTagChrominanceTable			=0x5091,

				/// <summary>
				/// Frame delay, loop count and the palette indices come with animated GIF images.
				/// They are formatted by type like any other tag.
				/// </summary>
				PropertyTagFrameDelay				=0x5100,
				PropertyTagLoopCount				=0x5101,
				PropertyTagGlobalPalette			=0x5102,
				PropertyTagIndexBackground			=0x5103,
				PropertyTagIndexTransparent			=0x5104,

				PropertyTagPixelUnit				=0x5110,
				PropertyTagPixelPerUnitX			=0x5111,
				PropertyTagPixelPerUnitY			=0x5112,
				PropertyTagPaletteHistogram			=0x5113,

				// EXIF specific tag
				// Copyright information
				PropertyTagCopyright                =0x8298,

				// Exposure time (in seconds)
				PropertyTagExifExposureTime         =0x829A,

				// F Number
				PropertyTagExifFNumber              =0x829D,

				// Reserved
				PropertyTagExifIFD                  =0x8769,

				// Information about ICC Profile
				PropertyTagICCProfile               =0x8773, // This TAG is defined in ICC Handbook.
                
				// Class of the program used by the camera to set exposure
				PropertyTagExifExposureProg         =0x8822,

				// Indicates the spectral sensitivity of each channel of the camera used
				PropertyTagExifSpectralSense        =0x8824,

				// Reserved
				PropertyTagGpsIFD                   =0x8825,

				// ISO Speed
				PropertyTagExifISOSpeed             =0x8827,

				// Opto-Electoric Conversion Function
				PropertyTagExifOECF                 =0x8828,

				// Exif version
				PropertyTagExifVer                  =0x9000,

				// Date and Time of original data generation
				PropertyTagExifDTOrig               =0x9003,

				// Date and Time of digital data generation
				PropertyTagExifDTDigitized          =0x9004,

				// Meaning of each component
				// has the same meaning as the JEPG file Components configuration
				PropertyTagExifCompConfig           =0x9101,

				// Image compression mode
				PropertyTagExifCompBPP              =0x9102,

				// Shutter speed
				PropertyTagExifShutterSpeed         =0x9201,

				// The actual F-number(F-stop) of lens when the image was taken
				PropertyTagExifAperture             =0x9202,

				// Value of brightness
				PropertyTagExifBrightness           =0x9203,

				// Exposure bias
				PropertyTagExifExposureBias         =0x9204,

				// Smallest F number of Lens
				PropertyTagExifMaxAperture          =0x9205,

				// Distance to subject in meters
				PropertyTagExifSubjectDist          =0x9206,

				// Metering mode
				PropertyTagExifMeteringMode         =0x9207,

				// Kind of light source
				PropertyTagExifLightSource          =0x9208,

				// Flash status
				PropertyTagExifFlash                =0x9209,

				// Focal length of lens used to take image in millimeters
				PropertyTagExifFocalLength          =0x920A,

				// Makernote
				PropertyTagExifMakerNote            =0x927C,

				// Users commentary
				PropertyTagExifUserComment          =0x9286,

				// DateTime subseconds
				PropertyTagExifDTSubsec             =0x9290,

				// DateTimeOriginal subseconds
				PropertyTagExifDTOrigSS             =0x9291,

				// DateTimeDigitized subseconds
				PropertyTagExifDTDigSS              =0x9292,

				// Windows Sepecific TAGs (Received by camera software under windows)
				// Title
				PropertyTagExifMSComment            =0x9C9C,     // Undefined

				// Flashpix format version
				PropertyTagExifFPXVer               =0xA000,

				// Color space information
				PropertyTagExifColorSpace           =0xA001,

				// Valid Image width
				PropertyTagExifPixXDim              =0xA002,

				// Valid Image height
				PropertyTagExifPixYDim              =0xA003,

				// Related audio file
				PropertyTagExifRelatedWav           =0xA004,

				// Interoperability
				PropertyTagExifInterop              =0xA005,

				// Flash Energy
				PropertyTagExifFlashEnergy          =0xA20B,

				// Spatial Frequency Response
				PropertyTagExifSpatialFR            =0xA20C,

				// Focal Plane X Resolution
				PropertyTagExifFocalXRes            =0xA20E,

				// Focal Plane Y Resolution
				PropertyTagExifFocalYRes            =0xA20F,

				// Focal Plane Resolution Unit
				PropertyTagExifFocalResUnit         =0xA210,

				// Subject Location
				PropertyTagExifSubjectLoc           =0xA214,

				// Exposure Index
				PropertyTagExifExposureIndex        =0xA215,

				// Sensing Method
				PropertyTagExifSensingMethod        =0xA217,
                
				// Undefined
				PropertyTagExifFileSource           =0xA300,

				// Undefined
				PropertyTagExifSceneType            =0xA301,

				// Undefined
				PropertyTagExifCfaPattern           =0xA302
		    };
        #endregion

        #region Public Data Members
        /// <summary>
        /// The dictionary with the extracted Exif values
        /// </summary>
        private ExifDictionary dictionary = new ExifDictionary();
        /// <summary>
        /// Informs regarding the different Exif Types.
        /// </summary>
        public const int PropertyTagTypeByte        = 1;
        /// <summary>
        /// These type codes match PropertyItem.Type as GDI+ reports it. Codes 6, 8, 11 and 12 have
        /// no constant, so FormatValue returns an empty string for them.
        /// </summary>
        public const int PropertyTagTypeASCII       = 2;
        public const int PropertyTagTypeShort       = 3;
        public const int PropertyTagTypeLong        = 4;
        public const int PropertyTagTypeRational    = 5;
        private const int PropertyTagTypeUndefined   = 7;
        private const int PropertyTagTypeSLong   = 9;
        private const int PropertyTagTypeSRational   = 10;   
        /// <summary>
        /// Byte widths used as loop steps. A SHORT is 2 bytes and a LONG is 4. A RATIONAL is 8
        /// because it is two 4-byte integers, numerator first, then denominator.
        /// </summary>
        public const int BYTEJUMP_SHORT      = 2;
        public const int BYTEJUMP_LONG       = 4;
        public const int BYTEJUMP_RATIONAL   = 8;
        /// <summary>
        /// The signed widths equal the unsigned ones; only the reading of the bits differs.
        /// </summary>
        public const int BYTEJUMP_SLONG      = 4;
        public const int BYTEJUMP_SRATIONAL  = 8;

        /// <summary>
        /// Instructions used when formatting the values
        /// from the Exif Tags. 0 = no instruction
        /// 1 = Fraction formatting
        /// 2 = ASCII formatting
        /// 3 = Base64 (for thumbnail data)
        /// 4 = All char codepage formatting
        /// 5 = Unicode formatting
        /// </summary>
        private const int FormatInstructionNone           = 0;
        /// <summary>
        /// These numbers are only compared for equality inside the Format methods, so each must
        /// stay distinct. None matches no special branch anywhere.
        /// </summary>
        private const int FormatInstructionFraction       = 1;
        private const int FormatInstructionAllChar        = 2;
        private const int FormatInstructionBase64         = 3;
        private const int FormatInstructionAllCharCodePage= 4;
        private const int FormatInstructionUnicode = 5;


        /// <summary>
        /// The ASCII type encoder
        /// </summary>
        private ASCIIEncoding encoding = new ASCIIEncoding();
        #endregion

		#region Public methods
		/// <summary>
        /// Deep copy of the object.
        /// </summary>
        /// <returns>The copied object as an object reference.</returns>
		public object Clone()
		{
			ExifExtractor ret = new ExifExtractor();
            ICollection keycoll = this.dictionary.Keys;
            int count = keycoll.Count;

			// Each entry is copied into the new instance's own ExifDictionary, so a later
			// ExtractExifData on either object leaves the other unchanged. The values are
			// immutable strings, so sharing them between the two copies is enough.
			foreach (DictionaryEntry de in this.dictionary)
			{
				ret.dictionary.Add((int)de.Key, (string)de.Value);
			}
			return ret;
		}
        
        /// <summary>
        /// Extracts the Exif data from a image.
        /// </summary>
        public void ExtractExifData(System.Drawing.Image img)
        {
            // Null is rejected before Clear, so the previous image's values survive a call made
            // without an image.
            if (img == null) throw new ArgumentNullException();
            // Clearing first keeps the tags of an earlier image from mixing with this one. After
            // this line the extractor holds only what this call adds.
            dictionary.Clear();
            // An image without property items leaves the dictionary empty, and every GetExifData
            // call then returns an empty string.
            if (img.PropertyItems == null) return;

            // Any exception while formatting ends the loop without notice. Tags added before it
            // stay, tags after it are lost, and the caller is not told. A repeated id makes Add
            // throw and ends the loop the same way.
            try
            {
                // The array is read once into a local, so the loop walks a single array instead of
                // calling the property again.
                PropertyItem [] items = img.PropertyItems;

                string dataStr = string.Empty;
                foreach(PropertyItem property in items)
                {
                    dataStr = FormatValue(property);
                    // Empty results are not stored, so GetExifData cannot tell an empty tag from a
                    // missing one; both give an empty string.
                    if(dataStr.Length > 0) dictionary.Add(property.Id, dataStr);
                }
            }
            catch{}
        }


        /// <summary>
        /// Return the value of an specific Exif Tag
        /// </summary>
        /// <param name="exifTag">A Exif Tag from the PropertyTags enum</param>
        /// <returns>Returns empty string if the Exif tag is not 
        /// found</returns>
        public string GetExifData(PropertyTags exifTag)
        {
            // The enum must be cast to int here. See ExifDictionary.Contains for why a boxed enum
            // would never match.
            if (dictionary.Contains((int)exifTag))
                return dictionary[(int)exifTag];
            else
                return string.Empty;
        }
        #endregion

        #region Private Methods
        #region Format Conversion Methods
        /// <summary>
        /// Format the values from the Exif tags to 
        /// human readable strings.
        /// </summary>
        /// <param name="propItem">The Exif PropertyItem to handle</param>
        /// <returns>A human readable string formatted according to 
        /// the PropertyItem ID</returns>
        private string FormatValue(PropertyItem propItem)
        {
            // A null item yields an empty string, which ExtractExifData treats as nothing to
            // store.
            if (propItem == null) return string.Empty;
            string returnString = string.Empty;
            
            // The instruction is chosen by tag id, but only the handler picked by propItem.Type
            // reads it. Base64 and Unicode act only for BYTE, and Fraction only for RATIONAL and
            // SRATIONAL. The code page acts only for ASCII, and AllChar only for UNDEFINED. Any
            // other pairing falls back to that type's default format.
            int formatInstr = 0;

            // Thumbnail data (0x501B)
            if(propItem.Id == (int)PropertyTags.PropertyTagThumbnailData)
                formatInstr = FormatInstructionBase64;
            // Exposure time (in seconds)
            else if(propItem.Id == (int)PropertyTags.PropertyTagExifExposureTime)
                formatInstr = FormatInstructionFraction;
            // ExifVersion (0x9000)
            else if(propItem.Id == (int)PropertyTags.PropertyTagExifVer)
                formatInstr = FormatInstructionAllChar;
            // ImageDescription (0x010E)
            else if(propItem.Id == (int)PropertyTags.PropertyTagImageDescription)
                formatInstr = FormatInstructionAllCharCodePage;
            // UserComment (0x9286)
            else if(propItem.Id == (int)PropertyTags.PropertyTagExifUserComment)
                formatInstr = FormatInstructionAllChar;
            else if(propItem.Id == (int)PropertyTags.PropertyTagExifMSComment)
                formatInstr = FormatInstructionUnicode;


            // An unknown type code reaches default and returns an empty string, so that tag is
            // left out of the dictionary without notice.
            switch (propItem.Type)
            {
                case PropertyTagTypeByte :
                    returnString = FormatTagByte(propItem, formatInstr);
                    break;
                    
                case PropertyTagTypeASCII:
                    returnString = FormatTagAscii(propItem, formatInstr);
                    break;
                    
                case PropertyTagTypeShort :
                    returnString = FormatTagShort(propItem, formatInstr);
                    break;
                case PropertyTagTypeLong :
                    returnString = FormatTagLong(propItem, formatInstr);
                    break;
                    
                case PropertyTagTypeRational :
                    returnString = FormatTagRational(propItem, formatInstr);
                    break;
                                        
                // UNDEFINED covers opaque byte blobs such as UserComment, ExifVersion and
                // MakerNote. FormatTagUndefined turns them into text or hex.
                case PropertyTagTypeUndefined :
                    returnString = FormatTagUndefined(propItem, formatInstr);
                    break;
                    
                case PropertyTagTypeSLong :
                    returnString = FormatTagSLong(propItem, formatInstr);
                    break;
                    
                case PropertyTagTypeSRational :
                    returnString = FormatTagSRational(propItem, formatInstr);
                    break;
                    
                default :
                    returnString = string.Empty;
                    break;
            }
            
            return returnString;
        }

        /// <summary>
        /// Formats Byte/Unsigned Char encoded Exif tags.
        /// </summary>
        /// <param name="propItem">The PropertyItem to format</param>
        /// <param name="formatInstr">Special instructions for formatting according to the
        /// Exif Tag id</param>
        /// <returns>A string with the formatted Exif Tag value</returns>
        private string FormatTagByte(PropertyItem propItem, int formatInstr)
        {
            // The default output is hex pairs joined by dashes; for example, bytes 0x01 and 0xAB
            // give "01-AB".
            string returnString = string.Empty;

            // Base64 is used only for thumbnail data, so the raw image bytes fit in a string
            // without any loss.
            if(formatInstr == FormatInstructionBase64)
                returnString = Convert.ToBase64String(propItem.Value);
            else if(formatInstr == FormatInstructionUnicode)
            {
                UnicodeEncoding  unicodeEncoder = new UnicodeEncoding ();
                // UnicodeEncoding reads UTF-16 little-endian, two bytes per character. This path
                // is taken only for PropertyTagExifMSComment, which arrives here as BYTE type.
                returnString = unicodeEncoder.GetString(propItem.Value, 0, propItem.Len);
            }
            else
                returnString = BitConverter.ToString(propItem.Value, 0, propItem.Len);

            return returnString;

        }

        /// <summary>
        /// Formats Ascii encoded Exif tags.
        /// </summary>
        /// <param name="propItem">The PropertyItem to format</param>
        /// <param name="formatInstr">Special instructions for formatting according to the
        /// Exif Tag id</param>
        /// <returns>A string with the formatted Exif Tag value</returns>
        private string FormatTagAscii(PropertyItem propItem, int formatInstr)
        {
            // Without the code-page instruction the shared ASCIIEncoding is used, which turns
            // every byte above 0x7F into '?'.
            string returnString = "";

            // Using GetEncoding(1252) gives the best looking ASCII result
            // for special chars
            if(formatInstr == FormatInstructionAllCharCodePage)
            {
                // Code page 1252 is used only for ImageDescription, so accented characters in the
                // title survive instead of becoming '?'.
                Encoding anEncoding = Encoding.GetEncoding(1252);
                // Len - 1 drops the last byte, the null terminator that ASCII tags carry, so it
                // does not appear in the string.
                returnString = anEncoding.GetString(propItem.Value, 0, 
                                                        propItem.Len - 1); 
            }
            else
                returnString = encoding.GetString(propItem.Value, 0, 
                                                    propItem.Len - 1);        

            return returnString;
        }

        /// <summary>
        /// Formats Short Integer encoded Exif tags.
        /// </summary>
        /// <param name="propItem">The PropertyItem to format</param>
        /// <param name="formatInstr">Special instructions for formatting according to the
        /// Exif Tag id</param>
        /// <returns>A string with the formatted Exif Tag value</returns>
        private string FormatTagShort(PropertyItem propItem, int formatInstr)
        {
            string returnString = string.Empty;
            // Values are read two bytes at a time. For Len 6 the loop reads offsets 0, 2 and 4 and
            // builds "a b c", adding a space only when another full value follows.
            for(int i=0;i<propItem.Len; i+= BYTEJUMP_SHORT)
            {
                // BitConverter uses the running machine's byte order, which is little-endian on
                // the usual Windows targets.
                ushort currValue = BitConverter.ToUInt16(propItem.Value, i);

                returnString += currValue.ToString();
                
                // Add spaces between the different values       
                if(i + BYTEJUMP_SHORT < propItem.Len) 
                    returnString += " ";
            }   

            return returnString;
        }

        /// <summary>
        /// Formats Long encoded Exif tags.
        /// </summary>
        /// <param name="propItem">The PropertyItem to format</param>
        /// <param name="formatInstr">Special instructions for formatting according to the
        /// Exif Tag id</param>
        /// <returns>A string with the formatted Exif Tag value</returns>
        private string FormatTagLong(PropertyItem propItem, int formatInstr)
        {
            string returnString = string.Empty;

            // This uses the same stepping as FormatTagShort with 4-byte values. For Len 8 the
            // output is two numbers separated by one space.
            for(int i=0;i<propItem.Len;i+= BYTEJUMP_LONG)
            {
                // The value is read as unsigned, so values up to 4294967295 print without a sign.
                uint currValue = BitConverter.ToUInt32(propItem.Value, i);

                returnString += currValue.ToString();
                
                // Add spaces between the different values
                if(i + BYTEJUMP_LONG < propItem.Len)    
                    returnString += " ";

            }      

            return returnString;
        }
        /// <summary>
        /// Formats Rational encoded Exif tags.
        /// </summary>
        /// <param name="propItem">The PropertyItem to format</param>
        /// <param name="formatInstr">Special instructions for formatting according to the
        /// Exif Tag id</param>
        /// <returns>A string with the formatted Exif Tag value</returns>
        private string FormatTagRational(PropertyItem propItem, int formatInstr)
        {
            string returnString = string.Empty;

            // Each step consumes one 8-byte rational. A Len of 24, as for a GPS coordinate given
            // as degrees, minutes and seconds, yields three values.
            for(int i=0;i<propItem.Len;i+= BYTEJUMP_RATIONAL)
            {
                // The value is unsigned, so a numerator above 2147483647 keeps its value instead
                // of turning negative.
                uint numerator = BitConverter.ToUInt32(propItem.Value, i);
                // The denominator is the second 4-byte integer of the pair, at offset i + 4. For
                // example, numerator 72 and denominator 1 print as "72.0" on the double path.
                uint denominator = BitConverter.ToUInt32(propItem.Value, i + BYTEJUMP_LONG);	// Denominator is the 
                // next integer value

                if(formatInstr == FormatInstructionFraction)		// Stay true to original value, as close to fractions as possible
                {
                    // Only ExposureTime takes this path. Numerator and denominator go to UFraction
                    // as read, without being divided here.
                    UFraction aFraction = new UFraction (numerator, denominator);
                    returnString += aFraction.ToString();
                }
                else												// Value as double
                {
                    double doubleValue = 0;
                    // A zero denominator prints as "0.0" instead of Infinity or NaN, so a 0/0
                    // field reads as zero.
                    if(denominator == 0)
                        doubleValue = 0;
                    else
                        doubleValue = (double)numerator / denominator;
                    // DOUBLETYPE_FORMAT always shows at least one decimal and at most five. 1/3
                    // gives "0.33333", 5/2 gives "2.5" and 2/1 gives "2.0". The decimal separator
                    // follows the current culture.
                    returnString += doubleValue.ToString(DOUBLETYPE_FORMAT);
                }

                // Add spaces between the different values
                if(i + BYTEJUMP_RATIONAL < propItem.Len) 
                    returnString += " ";
            }

            return returnString;
        }

        /// <summary>
        /// Formats Undefined encoded Exif tags.
        /// </summary>
        /// <param name="propItem">The PropertyItem to format</param>
        /// <param name="formatInstr">Special instructions for formatting according to the
        /// Exif Tag id</param>
        /// <returns>A string with the formatted Exif Tag value</returns>
        private string FormatTagUndefined(PropertyItem propItem, int formatInstr)
        {
            // Other UNDEFINED tags, such as MakerNote, fall through to dash-separated hex of all
            // Len bytes.
            string returnString = string.Empty;

            // Users comment is in this format
            if (propItem.Id == (int)PropertyTags.PropertyTagExifUserComment)
            {
                // UserComment is matched by id before the instruction is checked, so its AllChar
                // setting never reaches the branch below.
                ASCIIEncoding aASCIIEnc = new ASCIIEncoding();
                string temp = aASCIIEnc.GetString(propItem.Value, 0,
                    propItem.Len);
                // The first 8 bytes are the character-code prefix that EXIF places before
                // UserComment text, and they are cut off. The rest is always decoded as ASCII,
                // whatever the prefix names. A value shorter than 8 bytes makes Remove throw,
                // which ends ExtractExifData's loop.
                returnString = temp.Remove(0, 8);
            }
            else
                if (formatInstr == FormatInstructionAllChar)
            {
                // This branch is reached for ExifVersion, whose bytes are ASCII digits. Decoding
                // them keeps the version readable instead of showing it as hex.
                ASCIIEncoding aASCIIEnc = new ASCIIEncoding();
                returnString = aASCIIEnc.GetString(propItem.Value, 0,
                    propItem.Len);
            }
            else
                returnString = BitConverter.ToString(propItem.Value, 0, 
                    propItem.Len);

            return returnString;
        }    
        /// <summary>
        /// Formats Signed Long encoded Exif tags.
        /// </summary>
        /// <param name="propItem">The PropertyItem to format</param>
        /// <param name="formatInstr">Special instructions for formatting according to the
        /// Exif Tag id</param>
        /// <returns>A string with the formatted Exif Tag value</returns>
        private string FormatTagSLong(PropertyItem propItem, int formatInstr)
        {
            string returnString = string.Empty;            

            // This uses the same stepping as FormatTagLong but reads signed values, so bytes FF FF
            // FF FF print as -1 rather than 4294967295.
            for(int i=0;i<propItem.Len;i+= BYTEJUMP_SLONG)
            {
                int currValue = BitConverter.ToInt32(propItem.Value, i);

                returnString += currValue.ToString();

                // Add spaces between the different values
                if(i + BYTEJUMP_SLONG < propItem.Len)
                    returnString += " ";
            }      

            return returnString;

        }    
        /// <summary>
        /// Formats Rational encoded Exif tags.
        /// </summary>
        /// <param name="propItem">The PropertyItem to format</param>
        /// <param name="formatInstr">Special instructions for formatting according to the
        /// Exif Tag id</param>
        /// <returns>A string with the formatted Exif Tag value</returns>
        private string FormatTagSRational(PropertyItem propItem, int formatInstr)
        {
            string returnString = string.Empty;

            for(int i=0; i<propItem.Len; i+= BYTEJUMP_SRATIONAL)
            {
                int numerator = BitConverter.ToInt32(propItem.Value, i);
                // Both halves are signed, and the sign of the result can come from either one. For
                // example, -1 over 2 prints as "-0.5" on the double path.
                int denominator = BitConverter.ToInt32(propItem.Value, i + BYTEJUMP_SLONG);	// Denominator is the 
				                                                            // next integer value
                if(formatInstr == FormatInstructionFraction)		// Stay true to original value, as close to fractions as possible
                {
                    // This is the signed counterpart of the UFraction path. It is reached only if
                    // ExposureTime arrives as SRATIONAL.
                    Fraction aFraction = new Fraction (numerator, denominator);
                    returnString += aFraction.ToString();
                }
                else												// Value as double
                {
                    double doubleValue = 0;
                    // A zero denominator prints as "0.0", as in FormatTagRational.
                    if(denominator == 0)
                        doubleValue = 0;
                    else
                        doubleValue = (double)numerator / denominator;
                    returnString += doubleValue.ToString(DOUBLETYPE_FORMAT);
                }

                // Add spaces between the different values
                if(i + BYTEJUMP_SRATIONAL < propItem.Len) 
                    returnString += " ";
            }

            return returnString;
        }
        #endregion
        #endregion
    }
}
