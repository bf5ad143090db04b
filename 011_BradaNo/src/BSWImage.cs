using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using Valvobex.Cronos;
using Valvobex.Cronos.IR;
using Valvobex.Cronos.IR.Formats;
using Valvobex.Cronos.IR.Measurements;
using Valvobex.Cronos.Metadata;

namespace BradaNo
{
  /// <summary>
  /// Class that exposes the IRImage from the Cronos library.
  /// </summary>
  public class BSWImage
  {

    private IRImage _irImage = null;
    private bool _isIR = false;
    private bool _isPhoto = false;


    /// <summary>
    /// Constructor
    /// </summary>
    public BSWImage()
    {
      _irImage = new IRImage();
    }


    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="filename">The filename of the IR image to open.</param>
    public BSWImage(string filename)
    {
      try
      {
        _irImage = new IRImage();
        // Unlike OpenImage, a failure here propagates to the caller and the IR and photo flags are
        // not set even on success.
        IRIO.Open(filename, _irImage);
      }
      catch (Exception)
      {
        throw;
      }
    }


    /// <summary>
    ///  Getter of the IRImage object.
    /// </summary>
    public IRImage IRImage
    {
      get
      {
        return _irImage;
      }
    }

    /// <summary>
    /// Gets a a string representing the percent symbol 
    /// </summary>
    public string Percent
    {
      get
      {
        return "%";
      }
    }

    /// <summary>
    /// Gets a a string representing the temperature unit symbol 
    /// </summary>
    public string TemperatureUnit
    {
      get
      {
        string result = "";

        // Any unit other than Celsius or Fahrenheit yields an empty string.
        switch (_irImage.Temperature.Unit)
        {
          case Valvobex.Cronos.IR.TemperatureUnit.Celsius:
            result = "°C";
            break;
          case Valvobex.Cronos.IR.TemperatureUnit.Fahrenheit:
            result = "°F";
            break;
        }

        return result;
      }
    }


    /// <summary>
    /// Getter of the distance unit string
    /// </summary>
    public string DistanceUnit
    {
      get
      {
        string result = string.Empty;

        // Units other than metre and foot yield an empty string.
        switch (_irImage.DistanceUnit)
        {
          case Valvobex.Cronos.DistanceUnit.Meter:
            result = "m";
            break;
          case Valvobex.Cronos.DistanceUnit.Foot:
            result = "ft";
            break;
        }
        return result;
      }
    }

    /// <summary>
    /// property to keep if an infrared image is loaded or not
    /// </summary>
    public bool IsIR
    {
      get { return _isIR; }
      set { _isIR = value; }
    }

    /// <summary>
    /// property to keep if a photo is loaded or not
    /// </summary>
    public bool IsPhoto
    {
      get { return _isPhoto; }
      set { _isPhoto = value; }
    }


    /// <summary>
    /// Method to open image represented by physical filename.
    /// </summary>
    /// <param name="fileName"></param>
    public void OpenImage(string fileName)
    {
      try
      {
        // Opening into the existing image object keeps every property on this wrapper pointing at
        // the same IRImage.
        IRIO.Open(fileName, _irImage);
        // A successful IR load clears the photo flag, so at most one of the two is set after this
        // call.
        _isIR = true;
        _isPhoto = false;
      }
      catch
      {
        // A failed open is swallowed and only clears the IR flag; the photo flag keeps its
        // previous state and the image keeps whatever IRIO.Open left in it.
        _isIR = false;
      }
    }

    /// <summary>
    /// Save the image
    /// </summary>
    public void Save()
    {
    }

    /// <summary>
    /// Save image as Jpeg image with the specified filename.
    /// </summary>
    /// <param name="fileName"></param>
    public void SaveAs(string fileName)
    {
      // This object is needed to specify the serialization format. A new file is saved as Jpeg.
      JpegFFFFormat format = new JpegFFFFormat();

      // Get a format representing the mimetype of the image in the file you want to import
      if (File.Exists(fileName))
      {
        using (FileStream file = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
          format = (FormatFactory.Instance.Create(file) as JpegFFFFormat);
        }
      }

      // Create the file and save the document
      using (FileStream file = File.Open(fileName, FileMode.Create, FileAccess.Write, FileShare.Write))
      {
        // For an existing file the format object comes from sniffing it before it is truncated;
        // the `as` cast yields null when the file is not a JPEG with FFF data.
        IRIO.Save(file, _irImage, format, _irImage.JpegImage);
      }
    }

    /// <summary>
    /// The emissivity of the object to be measured.
    /// </summary>
    public double Emissivity
    {
      get
      {
        // Display is rounded to two decimals, so a stored 0.955 may show as 0.96 while the image
        // keeps the exact value until it is set again.
        return Math.Round(_irImage.Emissivity, 2);
      }
      set
      {
        _irImage.Emissivity = value;
      }
    }

    /// <summary>
    /// Minimum Emissivity value.
    /// </summary>
    public double EmissivityMin
    {
      get
      {
        // Limits are rounded the same way as the value, so the displayed value and its bounds
        // compare at the same precision.
        return Math.Round(_irImage.Limits.Emissivity.Min, 2);
      }
    }

    /// <summary>
    /// Maximum Emissivity value.
    /// </summary>
    public double EmissivityMax
    {
      get
      {
        return Math.Round(_irImage.Limits.Emissivity.Max, 2);
      }
    }

    /// <summary>
    /// The reflected temperature of the object.
    /// </summary>
    public double ReflectedTemperature
    {
      get
      {
        // Temperatures are rounded to one decimal for display only; the setter writes the value
        // unchanged.
        return Math.Round(_irImage.ReflectedTemperature, 1);
      }
      set
      {
        _irImage.ReflectedTemperature = value;
      }
    }

    /// <summary>
    /// Minimum reflected temperature value.
    /// </summary>
    public double ReflectedTemperatureMin
    {
      get
      {
        return Math.Round(_irImage.Limits.ReflectedTemperature.Min, 1);
      }
    }

    /// <summary>
    /// Maximum reflected temperature value.
    /// </summary>
    public double ReflectedTemperatureMax
    {
      get
      {
        return Math.Round(_irImage.Limits.ReflectedTemperature.Max, 1);
      }
    }

    /// <summary>
    ///  Distance between camera and image target.
    /// </summary>
    public double Distance
    {
      get
      {
        return Math.Round(_irImage.Distance, 1);
      }
      set
      {
        _irImage.Distance = value;
      }
    }

    /// <summary>
    /// Min Distance Value.
    /// </summary>
    public double DistanceMinValue
    {
      get
      {
        return Math.Round(_irImage.Limits.Distance.Min, 1);
      }
    }

    /// <summary>
    /// Max Distance Value.
    /// </summary>
    public double DistanceMaxValue
    {
      get
      {
        return Math.Round(_irImage.Limits.Distance.Max, 1);
      }
    }

    /// <summary>
    /// The relative humidity of the area.
    /// </summary>
    public int RelativeHumidity
    {
      get
      {
        // The image stores humidity as a fraction while the grid shows whole percent, e.g. 0.456
        // is shown as 46.
        return (int)Math.Round(_irImage.RelativeHumidity * 100, 0);
      }
      set
      {
        // Dividing by 100.0 keeps the division in floating point; with an integer 100, 45 would
        // become 0 instead of 0.45.
        _irImage.RelativeHumidity = (double)(value / 100.0);
      }
    }

    /// <summary>
    ///  The atmospheric temperature of the area.
    /// </summary>
    public double AtmosphericTemperature
    {
      get
      {
        return Math.Round(_irImage.AtmosphericTemperature, 1);
      }
      set
      {
        _irImage.AtmosphericTemperature = value;
      }
    }

    /// <summary>
    /// Minimum atmospheric temperature value.
    /// </summary>
    public double AtmosphericTemperatureMin
    {
      get
      {
        return Math.Round(_irImage.Limits.AtmosphericTemperature.Min, 1);
      }
    }

    /// <summary>
    /// Maximum atmospheric temperature value.
    /// </summary>
    public double AtmosphericTemperatureMax
    {
      get
      {
        return Math.Round(_irImage.Limits.AtmosphericTemperature.Max, 1);
      }
    }    
    /// <summary>
    /// The description of the image.
    /// </summary>
    public string Description
    {
      get
      {
        return _irImage.Description;
      }
      set
      {
        _irImage.Description = value;
      }
    }

    /// <summary>
    ///  Models the optical filter used in camera.
    /// </summary>
    public string CameraFilter
    {
      get
      {
        return _irImage.CameraInformation.Filter;
      }
    }

    /// <summary>
    /// Models the optical lenses used in camera.
    /// </summary>
    public string CameraLens
    {
      get
      {
        return _irImage.CameraInformation.Lens;
      }
    }

    /// <summary>
    /// The model name of the camera.
    /// </summary>
    public string CameraModel
    {
      get
      {
        return _irImage.CameraInformation.Model;
      }
    }

    /// <summary>
    /// The serial number of the camera.
    /// </summary>
    public string CameraSerialNumber
    {
      get
      {
        return _irImage.CameraInformation.SerialNumber;
      }
    }
    
    /// <summary>
    /// The collection of annotations in the image.
    /// </summary>
    public Annotations ImageAnnotations
    {
      get
      {
        // The collection is returned directly, so changes made through it affect the image that is
        // saved.
        return _irImage.Annotations;
      }
    }

    /// <summary>
    /// The collection of spotmeters in the image.
    /// </summary>
    public MeasurementSpotCollection Spotmeters
    {
      get
      {
        return _irImage.Measurement.MeasurementSpots;
      }
    }

    /// <summary>
    /// The collection of areas in the image.
    /// </summary>
    public MeasurementRectangleCollection Areas
    {
      get
      {
        return _irImage.Measurement.MeasurementRectangles;
      }
    }

    /// <summary>
    /// The collection of lines in the image.
    /// </summary>
    public MeasurementLineCollection Lines
    {
      get
      {
        return _irImage.Measurement.MeasurementLines;
      }
    }

    /// <summary>
    /// The collection of polylines in the image; like the other collections it is live, so edits
    /// change the image directly.
    /// </summary>
    public MeasurementPolyLineCollection PolyLines
    {
      get
      {
        return _irImage.Measurement.MeasurementPolyLines;
      }
    }

    /// <summary>
    /// Method returning the IRImage as Bitmap.
    /// Checks if fusion image exist first.
    /// </summary>
    /// <returns></returns>
    public Bitmap Image()
    {
      Bitmap result;

      // The fused image is preferred whenever fusion data is valid; otherwise the plain infrared
      // rendering is returned.
      if (_irImage.ImageFusion.Valid)
      {
        result = _irImage.ImageFusion.Image();
      }
      else
      {
        result = _irImage.Image();
      }
      return result;
    }

    /// <summary>
    /// The names of the available palettes.
    /// </summary>
    public string[] Palettes
    {
      get
      {
        // The list order defines the index shown in the palette selector; "Custom" is always
        // first.
        List<string> strList = new List<string>();
        strList.Add("Custom");
        strList.Add("Iron");
        strList.Add("Grey");
        strList.Add("Rain");

        string[] result = new string[strList.Count];

        int num = 0;
        foreach (string str in strList)
        {
          result[num] = str;
          num++;
        }
        return result;
      }
    }

    /// <summary>
    /// Returns the state of the inverted palette.
    /// </summary>
    public bool InvertedPalette
    {
      get
      {
        return _irImage.Palette.Inverted;
      }
      set
      {
        _irImage.Palette.Inverted = value;
      }
    }

    /// <summary>
    /// The currently selected palette name.
    /// </summary>
    [Obsolete]
    public string Palette
    {
      get
      {
        // The identifier is read but an empty string is always returned and the setter ignores its
        // value, so this property neither reports nor changes the palette.
        string result = _irImage.Palette.PaletteIdentifier;
        return "";
      }

      set
      {
      }
    }

  }
}
