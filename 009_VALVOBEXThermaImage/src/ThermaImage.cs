using System;
using System.Collections.Generic;
using System.Drawing;

namespace VALVOBEX.Therma.Image
{
	/// <summary>
	/// This class defines methods and properties that apply to all Therma images.
	/// </summary>
	public class ThermaImage : IDisposable
	{
		/// <summary>
		/// Initializes a new instance of the VALVOBEX.Therma.Image. ThermaImage class.
		/// </summary>
		public ThermaImage()
		{
		}

		/// <summary>
		/// Gets the min temperature of this image.
		/// </summary>
		public virtual string MinTemp
		{
			get
			{
				// Base text properties return empty strings, not null. Derived types override the
				// ones they support.
				string returnValue = "";
				return returnValue;
			}
		}

		/// <summary>
		/// Gets the max temperature of this image.
		/// </summary>
		public virtual string MaxTemp
		{
			get
			{
				string returnValue = "";
				return returnValue;
			}
		}

		/// <summary>
		/// Gets the date of creation of this image as a string.
		/// </summary>
		public virtual string DateOfCreation
		{
			get
			{
				string returnValue = "";
				return returnValue;
			}
		}
		/// <summary>
		/// Gets the time of creation.
		/// </summary>
		public virtual string TimeOfCreation
		{
			get
			{
				string returnValue = "";
				return returnValue;
			}
		}

		/// <summary>
		/// Gets whether this is an IR image.
		/// </summary>
		public virtual bool IsIRImage
		{
			get
			{
				// The base always answers false. ImageFactory keeps a ThermaIRImage only when this
				// returns true, so a subclass decides IR detection by overriding it.
				return false;
			}
		}

		/// <summary>
		/// Gets the camera type of this image.
		/// </summary>
		public virtual string CameraType
		{
			get
			{
				string returnValue = "";
				return returnValue;
			}
		}

		/// <summary>
		/// Sets and gets the name of the image.
		/// </summary>
		public virtual string ImageName
		{
			get
			{
				string returnValue = "";
				return returnValue;
			}
			// The base setter discards the value, so ImageName reads back empty after a set unless
			// a subclass overrides both accessors.
			set
			{
			}
		}

		/// <summary>
		/// Sets and gets the description of the image.
		/// </summary>
		public virtual string ImageDescription
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		/// <summary>
		/// Sets and gets the ObjectParameters of the image.
		/// </summary>
		public virtual ObjectParameters ObjectParams
		{
			get
			{
				// The base answer is null, not an empty object, here and for Uri, the four lists
				// and GetThumbnail. Callers must test for null.
				return null;
			}
			set
			{
			}
		}
		
		/// <summary>
		/// Gets the path of this file.
		/// </summary>
		public virtual string Uri
		{
			get
			{
				return null;
			}
		}

		///	<summary>
		/// Gets the width of this image
		/// </summary>
		public virtual int Width
		{
			get
			{
				// Width and Height are 0 in the base, so size calculations on a plain ThermaImage
				// must guard against zero.
				return 0;
			}
		}

		/// <summary>
		/// Gets the height of this image
		/// </summary>
		public virtual int Height
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Used to dispose of the image
		/// </summary>
		public virtual void Dispose()
		{
		}

		/// <summary>
		/// Used to reload the image.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns>returns true if successfully reloaded the image.</returns>
		public virtual bool OpenImage(string fileName)
		{
			// In the base, OpenImage, Save and SaveAs do nothing and report false.
			return false;
		}
		/// <summary>
		/// Gets a list of measurements in the image.
		/// </summary>
		public virtual IList<Measurement> Measurements
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets a list of formulae in the image.
		/// </summary>
		public virtual IList<Formula> Formulas
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets a list of isotherms in the image.
		/// </summary>
		public virtual IList<Isotherm> Isotherms
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets a list of comments in the image.
		/// </summary>
		public virtual IList<TextComment> TextComments
		{
			get
			{
				return null;
			}
		}
		
		/// <summary>
		/// Gets the thumbnail for this image
		/// </summary>
		/// <param name="width">The desired width</param>
		/// <param name="height">The desired height</param>
		/// <param name="IncludeScale">Whether the generated thumbnail should contain a color scale bar</param>
		/// <returns>The requested thumbnail</returns>
		public virtual System.Drawing.Image GetThumbnail (int width, int height, bool IncludeScale)
		{
			return null;
		}

		/// <summary>
		/// Auto-adjusts the image.
		/// </summary>
		public virtual void AutoAdjust ()
		{
		}

		/// <summary>
		/// Rotates this image counter clock wise.
		/// </summary>
		public virtual void RotateCCW()
		{
		}

		/// <summary>
		/// Rotates this image clock wise.
		/// </summary>
		public virtual void RotateCW()
		{
		}

		/// <summary>
		/// Saves this image.
		/// </summary>
		/// <returns>returns true if successfully saved this image.</returns>
		public virtual bool Save()
		{
			return false;
		}

		/// <summary>
		/// Saves this image.
		/// </summary>
		/// <param name="filename"></param>
		/// <returns>returns true if successfully saved this image.</returns>
		public virtual bool SaveAs(string filename)
		{
			return false;
		}
	}
}
