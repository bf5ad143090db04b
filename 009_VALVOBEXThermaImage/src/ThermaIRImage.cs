using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Valvobex.Cronos;
using Valvobex.Cronos.IR;

namespace VALVOBEX.Therma.Image
{
	/// <summary>
	/// An IR image file, read through the imaging SDK. IsIRImage tells whether the file held one.
	/// </summary>
	public class ThermaIRImage : ThermaImage
	{
		private readonly IRImage m_irImage = new IRImage();
		private readonly bool m_isIRImage;

		public ThermaIRImage(string uri)
		{
			try
			{
				IRIO.Open(uri, m_irImage);
				m_isIRImage = true;
			}
			catch (Exception)
			{
				m_isIRImage = false;
			}
		}

		public override bool IsIRImage
		{
			get { return m_isIRImage; }
		}

		/// <summary>
		/// The thermal picture scaled into width x height; with the scale, a bar from hot (white,
		/// top) to cold (black, bottom) runs along the right edge.
		/// </summary>
		public override System.Drawing.Image GetThumbnail(int width, int height, bool IncludeScale)
		{
			using (Bitmap picture = m_irImage.Image())
			{
				System.Drawing.Image thumbnail = ThermaPhoto.Fit(picture, width, height);
				if (IncludeScale)
				{
					using (Graphics g = Graphics.FromImage(thumbnail))
					using (var bar = new LinearGradientBrush(new Rectangle(width - 6, 0, 6, height), Color.White, Color.Black, LinearGradientMode.Vertical))
						g.FillRectangle(bar, width - 6, 0, 6, height);
				}
				return thumbnail;
			}
		}
	}
}
