using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Valvobex.Cronos;
using Valvobex.Cronos.IR;

namespace WizardClassLibrary
{
    /// <summary>
    /// Opens an image for a report: whether it is an IR image or a photo, its size, a thumbnail
    /// and, for IR images, its text comments.
    /// </summary>
    public class ImageHelper
    {
        private const int ThumbnailSide = 160;
        private IRImage m_irImage;

        public bool IsIR { get; private set; }
        public bool IsPhoto { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public Bitmap Thumbnail { get; private set; }

        /// <summary>False when the file is no image.</summary>
        public bool OpenImage(string fileName)
        {
            IsIR = IsPhoto = false;
            Thumbnail = null;
            m_irImage = null;
            try
            {
                using (Image picture = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName))))
                {
                    Width = picture.Width;
                    Height = picture.Height;
                    double scale = Math.Min(1.0, (double)ThumbnailSide / Math.Max(picture.Width, picture.Height));
                    Thumbnail = new Bitmap(picture, Math.Max(1, (int)(picture.Width * scale)), Math.Max(1, (int)(picture.Height * scale)));
                }
            }
            catch (Exception)
            {
                return false;
            }
            try
            {
                var image = new IRImage();
                IRIO.Open(fileName, image);
                m_irImage = image;
                IsIR = true;
            }
            catch (Exception)
            {
                IsPhoto = true;
            }
            return true;
        }

        /// <summary>The text comments of the IR image opened last; none for a photo.</summary>
        public List<TextComment> GetTextComments()
        {
            if (m_irImage == null)
                return new List<TextComment>();
            return m_irImage.Annotations.TextAnnotations.Select(t => new TextComment { CommentLabel = t.Label, CommentValue = t.Value }).ToList();
        }

        public bool HasVoiceComment(string fileName)
        {
            return OpenImage(fileName) && m_irImage != null && m_irImage.Annotations.VoiceAnnotation.HasVoiceAnnotation;
        }
    }
}
