using VALVOBEX.Common.Utilities;

namespace VALVOBEX.Therma.Image
{
	/// <summary>
	/// This class is the factory for creatinf ThermaImage objects.
	/// </summary>
	public class ImageFactory
	{
		/// <summary>
		/// Instantiates a new instance of a ThermaImage object.
		/// </summary>
		/// <param name="uri">location of jpeg file.</param>
		/// <returns>a new instance of a ThermaImage object.</returns>
		public static ThermaImage GetImage(string uri)
		{
			// Test to see if thermal image first
			ThermaImage retImage = new ThermaIRImage(uri);
			// A ThermaIRImage is always constructed first. Only when its IsIRImage is false is a
			// second object, a ThermaPhoto, built from the same uri.
			if(!retImage.IsIRImage)
			{
				// if not then return generic photo
				retImage = new ThermaPhoto(uri);
			}

			return retImage;
		}
	}
}
