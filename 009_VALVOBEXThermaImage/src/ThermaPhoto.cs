/*
 * Turns an ordinary picture file into a thumbnail of a requested size; ThermaIRImage also uses Fit
 * for its thermal picture.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace VALVOBEX.Therma.Image
{
	/// <summary>An ordinary picture file.</summary>
	public class ThermaPhoto : ThermaImage
	{
		private readonly string m_uri;

		public ThermaPhoto(string uri)
		{
			m_uri = uri;
		}

		public override System.Drawing.Image GetThumbnail(int width, int height, bool IncludeScale)
		{
			// The file is read into memory first, so the image does not keep the file open.
			// IncludeScale is ignored for plain photos.
			using (System.Drawing.Image picture = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(m_uri))))
				return Fit(picture, width, height);
		}

		/// <summary>The picture scaled to fit into width x height, centred, keeping its proportions.</summary>
		internal static System.Drawing.Image Fit(System.Drawing.Image picture, int width, int height)
		{
			var thumbnail = new Bitmap(width, height);
			// For example, 640x480 into 160x160 gives scale = min(0.25, 0.333) = 0.25, so the
			// picture is drawn at 160x120 from (0,20). The bands above and below stay empty.
			float scale = System.Math.Min((float)width / picture.Width, (float)height / picture.Height);
			int w = (int)(picture.Width * scale), h = (int)(picture.Height * scale);
			using (Graphics g = Graphics.FromImage(thumbnail))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(picture, (width - w) / 2, (height - h) / 2, w, h);
			}
			return thumbnail;
		}
	}
}
