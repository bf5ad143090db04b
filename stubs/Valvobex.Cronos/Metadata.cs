// Stand-in for the maker's imaging SDK; not the real library.
using System;
using System.Collections.Generic;
using System.IO;

namespace Valvobex.Cronos.IO
{
    /// <summary>Kinds of image file. Several names that callers use stand for one kind.</summary>
    public enum ImageType
    {
        Unknown,
        JpegImage,
        Radiometric,
        Thermal = Radiometric,
        ThermalImage = Radiometric,
        ScanRadiometric,
        RadiometricJpeg,
        DeltaTImage,
        IRImagesWithCDF,
        OGAImage,
    }
}

namespace Valvobex.Cronos.Metadata
{
    /// <summary>The maker's note of an image: what the stand-in's segment says about it.</summary>
    public class ValvobexMakerNote
    {
        internal ValvobexMakerNote(Dictionary<string, string> values) { Values = values; }
        internal Dictionary<string, string> Values { get; private set; }

        /// <summary>True once a stitching tool has placed the image in a panorama.</summary>
        public bool HasStitchingInformation => Values.ContainsKey("StitchPosition");
    }

    /// <summary>Reads the metadata of an image from a stream.</summary>
    public class Exif : IDisposable
    {
        public Exif(Stream stream)
        {
            ValvobexMakerNote = new ValvobexMakerNote(JpegSegment.Read(stream));
        }

        public ValvobexMakerNote ValvobexMakerNote { get; private set; }

        public void Dispose()
        {
        }
    }
}

namespace Valvobex.Cronos.Metadata.Association
{
    using Valvobex.Cronos.IO;

    /// <summary>An image file with its kind and the group (panorama, IR and photo) it belongs to.</summary>
    public class AssociatedImage
    {
        public AssociatedImage(string fileName, Guid groupId, ImageType imageType)
        {
            FileName = fileName;
            GroupId = groupId;
            ImageType = imageType;
        }

        public string FileName { get; private set; }
        public Guid GroupId { get; set; }
        public ImageType ImageType { get; private set; }
    }

    /// <summary>Reads and writes the group id that associates images, kept in the JPEG file.</summary>
    public class Exif : IDisposable
    {
        internal const string GroupKey = "GroupId";
        internal const string TypeKey = "ImageType";

        public AssociatedImage GetAssociatedImage(string fileName)
        {
            Dictionary<string, string> values = JpegSegment.Read(fileName);
            string text;
            Guid group = values.TryGetValue(GroupKey, out text) ? new Guid(text) : Guid.Empty;
            ImageType type = values.TryGetValue(TypeKey, out text) ? (ImageType)Enum.Parse(typeof(ImageType), text) : ImageType.JpegImage;
            return new AssociatedImage(fileName, group, type);
        }

        /// <summary>Puts the image into the group; Guid.Empty takes it out of any group.</summary>
        public bool SetGroupId(string fileName, Guid groupId)
        {
            try
            {
                Dictionary<string, string> values = JpegSegment.Read(fileName);
                if (groupId == Guid.Empty)
                    values.Remove(GroupKey);
                else
                    values[GroupKey] = groupId.ToString();
                JpegSegment.Write(fileName, values);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public void Dispose()
        {
        }
    }
}
