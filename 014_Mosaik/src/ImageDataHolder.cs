/*
 * Holds, for one image, its identifiers, file name, stitching order and position, image kind, raw
 * 16-bit signal values and size. It has no logic of its own, so callers fill it and read it.
 */
using System;
using Valvobex.Cronos.ImageProcessing.IR;
using Valvobex.Cronos.IO;
using System.Drawing;

namespace Mosaik
{
    public class ImageDataHolder
    {
        public Guid GroupId
        {
            get;
            set;
        }
        public Guid SiteId
        {
            get;
            set;
        }
        public Guid ImageId
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        public int StitchingSequenceId
        {
            get;
            set;
        }

        public int StitchingXCoordinate
        {
            get;
            set;
        }

        public int StitchingYCoordinate
        {
            get;
            set;
        }

        public Mosaik.TaggedImage TaggedImage
        {
            get;
            set;
        }

        public ImageType ImageType
        {
            get;
            set;
        }

        public ushort[] SignalValues
        {
            get;
            set;
        }

        /// <summary>
        /// This is System.Drawing.Size, from the imported namespace, not the WPF Size.
        /// </summary>
        public Size Size
        {
            get;
            set;
        }
    }
}
