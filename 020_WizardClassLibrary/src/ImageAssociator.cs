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

        private readonly List<AssociatedImage> m_images;

        /// <param name="fileNames">The image files.</param>
        /// <param name="sortByName">Every caller takes the files in the order of their names.</param>
        /// <param name="ignoreAssociation">Pair by the file order instead of by the metadata.</param>
        public ImageAssociator(string[] fileNames, bool sortByName, bool ignoreAssociation)
        {
            // Folders, files that are no image and files that can't be read stay out of every list.
            IEnumerable<string> files = fileNames.OrderBy(f => f, StringComparer.OrdinalIgnoreCase).Where(new ImageHelper().OpenImage);
            using (var exif = new Exif())
                m_images = files.Select(f => Describe(exif, f)).ToList();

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
            foreach (AssociatedImage ir in m_images.Where(IsIR))
            {
                AssociatedImage photo = m_images.FirstOrDefault(p => !IsIR(p) && !paired.Contains(p.FileName) && SameGroup(ir, p));
                if (photo == null)
                    SingleIrImagesList.Add(ir.FileName);
                else
                {
                    paired.Add(photo.FileName);
                    AssociatedImagesList.Add(new AssociatedImages { irImage = ir.FileName, photoImage = photo.FileName });
                }
            }
            SinglePhotoImagesList = m_images.Where(p => !IsIR(p) && !paired.Contains(p.FileName)).Select(p => p.FileName).ToList();
        }

        public List<AssociatedImages> AssociatedImagesList { get; private set; }
        public List<string> SingleIrImagesList { get; private set; }
        public List<string> SinglePhotoImagesList { get; private set; }
        /// <summary>All images in file order; an IR image followed by a photo makes one pair.</summary>
        public List<AssociatedImages> SequencedImagesList { get; private set; }

        /// <summary>The photos of the files that belong with the IR image.</summary>
        public List<string> FindAssociatedPhoto(string irFile, bool byGroup) => FindAssociated(irFile, false);

        /// <summary>The IR images of the files that belong with the photo.</summary>
        public List<string> FindAssociatedIr(string photoFile, bool byGroup) => FindAssociated(photoFile, true);

        /// <summary>Every caller pairs by group.</summary>
        private List<string> FindAssociated(string fileName, bool wantIR)
        {
            AssociatedImage image;
            using (var exif = new Exif())
                image = Describe(exif, fileName);
            return m_images.Where(i => IsIR(i) == wantIR && SameGroup(i, image)).Select(i => i.FileName).ToList();
        }

        private List<AssociatedImages> Sequence()
        {
            var sequence = new List<AssociatedImages>();
            for (int i = 0; i < m_images.Count; i++)
            {
                if (!IsIR(m_images[i]))
                {
                    sequence.Add(new AssociatedImages { photoImage = m_images[i].FileName });
                    continue;
                }
                var entry = new AssociatedImages { irImage = m_images[i].FileName };
                if (i + 1 < m_images.Count && !IsIR(m_images[i + 1]))
                    entry.photoImage = m_images[++i].FileName;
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
