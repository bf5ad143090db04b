using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Valvobex.Cronos.IO;
using Valvobex.Cronos.Metadata.Association;

namespace WizardClassLibrary
{
    /// <summary>
    /// Sorts image files into IR images with their photos, and IR images and photos on their own.
    /// An IR image and a photo belong together when they share a group in their metadata (the
    /// camera groups the photo it takes with the IR image), or, when association is ignored,
    /// when the photo comes right after the IR image in the file order.
    /// </summary>
    public class ImageAssociator
    {
        /// <summary>An IR image and its photo; either may be null.</summary>
        public class AssociatedImages
        {
            public string irImage;
            public string photoImage;
        }

        private readonly List<AssociatedImage> _images;

        /// <param name="fileNames">The image files.</param>
        /// <param name="sortByName">Take the files in the order of their names, else as given.</param>
        /// <param name="ignoreAssociation">Pair by the file order instead of by the metadata.</param>
        public ImageAssociator(string[] fileNames, bool sortByName, bool ignoreAssociation)
        {
            IEnumerable<string> files = sortByName ? fileNames.OrderBy(f => f, StringComparer.OrdinalIgnoreCase) : fileNames.AsEnumerable();
            // Folders, files that are no image and files that can't be read stay out of every list.
            files = files.Where(new ImageHelper().OpenImage);
            using (var exif = new Exif())
                _images = files.Select(f => Describe(exif, f)).ToList();

            SequencedImagesList = Sequence();
            if (ignoreAssociation)
            {
                AssociatedImagesList = SequencedImagesList.Where(a => a.irImage != null && a.photoImage != null).ToList();
                SingleIrImagesList = SequencedImagesList.Where(a => a.photoImage == null).Select(a => a.irImage).ToList();
                SinglePhotoImagesList = SequencedImagesList.Where(a => a.irImage == null).Select(a => a.photoImage).ToList();
                return;
            }
            AssociatedImagesList = new List<AssociatedImages>();
            SingleIrImagesList = new List<string>();
            var paired = new HashSet<string>();
            foreach (AssociatedImage ir in _images.Where(IsIR))
            {
                AssociatedImage photo = _images.FirstOrDefault(p => !IsIR(p) && !paired.Contains(p.FileName) && SameGroup(ir, p));
                if (photo == null)
                    SingleIrImagesList.Add(ir.FileName);
                else
                {
                    paired.Add(photo.FileName);
                    AssociatedImagesList.Add(new AssociatedImages { irImage = ir.FileName, photoImage = photo.FileName });
                }
            }
            SinglePhotoImagesList = _images.Where(p => !IsIR(p) && !paired.Contains(p.FileName)).Select(p => p.FileName).ToList();
        }

        public List<AssociatedImages> AssociatedImagesList { get; private set; }
        public List<string> SingleIrImagesList { get; private set; }
        public List<string> SinglePhotoImagesList { get; private set; }
        /// <summary>All images in file order; an IR image followed by a photo makes one pair.</summary>
        public List<AssociatedImages> SequencedImagesList { get; private set; }

        /// <summary>The photos of the files that belong with the IR image.</summary>
        public List<string> FindAssociatedPhoto(string irFile, bool byGroup) => FindAssociated(irFile, byGroup, false);

        /// <summary>The IR images of the files that belong with the photo.</summary>
        public List<string> FindAssociatedIr(string photoFile, bool byGroup) => FindAssociated(photoFile, byGroup, true);

        private List<string> FindAssociated(string fileName, bool byGroup, bool wantIR)
        {
            if (byGroup)
            {
                AssociatedImage image;
                using (var exif = new Exif())
                    image = Describe(exif, fileName);
                return _images.Where(i => IsIR(i) == wantIR && SameGroup(i, image)).Select(i => i.FileName).ToList();
            }
            AssociatedImages pair = SequencedImagesList.FirstOrDefault(a => a.irImage == fileName || a.photoImage == fileName);
            string other = pair == null ? null : wantIR ? pair.irImage : pair.photoImage;
            return other == null || other == fileName ? new List<string>() : new List<string> { other };
        }

        private List<AssociatedImages> Sequence()
        {
            var sequence = new List<AssociatedImages>();
            for (int i = 0; i < _images.Count; i++)
            {
                if (!IsIR(_images[i]))
                {
                    sequence.Add(new AssociatedImages { photoImage = _images[i].FileName });
                    continue;
                }
                var entry = new AssociatedImages { irImage = _images[i].FileName };
                if (i + 1 < _images.Count && !IsIR(_images[i + 1]))
                    entry.photoImage = _images[++i].FileName;
                sequence.Add(entry);
            }
            return sequence;
        }

        /// <summary>A file that can't be read counts as a photo of no group.</summary>
        private static AssociatedImage Describe(Exif exif, string fileName)
        {
            try
            {
                return exif.GetAssociatedImage(fileName);
            }
            catch (IOException)
            {
                return new AssociatedImage(fileName, Guid.Empty, ImageType.JpegImage);
            }
        }

        private static bool IsIR(AssociatedImage image) => image.ImageType == ImageType.Radiometric;

        private static bool SameGroup(AssociatedImage a, AssociatedImage b) => a.GroupId != Guid.Empty && a.GroupId == b.GroupId;
    }
}
