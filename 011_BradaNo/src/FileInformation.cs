/*
 * Gathers displayable details about one file at a time, either a radiometric IR image, a JPEG,
 * another image or any other file, and keeps them in static fields. OpenFile is the entry point:
 * it sets the unit suffixes, clears everything, then tries IR first, then an image decode, then
 * plain existence, and finally fills size, modified time and creation date according to the type
 * found. For IR files, ReadIRInformation turns the image's parameters, camera data, annotations,
 * measurements, sensors and alarms into preformatted strings. The public properties expose this
 * state, which stays as it is until the next OpenFile call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Text;
using Valvobex.Cronos.Metadata;
using Valvobex.Cronos.Metadata.Association;
using Valvobex.Cronos.IO;
using Valvobex.Cronos.IR;
using Valvobex.Cronos.IR.Alarms;
using Valvobex.Cronos.IR.Measurements;

namespace BradaNo
{
  public class FileInformation
  {
    public struct CameraInformation { public string lens; public string filter; public string model; public string serialNumber; }
    public struct FileProperties { public string fileName; public string createdDate; public string createdTime; public string modified; public string size; }
    public struct TextComment { public string label; public string value; }
    public struct Spot { public string label; public string value; }
    public struct Area { public string label; public string min; public string max; public string avg; }
    public struct Line { public string label; public string min; public string max; public string avg; public string cursorTemp; }
    public struct ObjectParameters { public string emissivity; public string reflTemp; public string distance; public string atmTemp; public string relHumidity; }
    public struct HumidityAlarm { public string relHumidity; public string atmTemp; public string relHumidityLimit; public string alarmTemp; }
    public struct InsulationAlarm { public string indoorTemp; public string outdoorTemp; public string thermalIndex; public string alarmTemp; }
    public struct ImageInformation { public string min; public string max; }
    public enum FileType { IRImage, JpegImage, OtherImage, OtherFile, NoFile };
    /// <summary>
    /// These static fields describe the most recently opened file and are overwritten by each
    /// OpenFile call.
    /// </summary>
    private static FileType _fileType;
    private static ObjectParameters _objectParameters;
    private static CameraInformation _cameraInformation;
    private static FileProperties _fileProperties;
    private static ImageInformation _imageInfo;
    private static string _fileName = string.Empty;
    private static string _description;
    private static bool _hasVoiceComment;
    private static string _voiceCommentFilename;
    /// <summary>
    /// Unit suffixes added to formatted values; OpenFile picks one of each and stores it in
    /// _tunitString and _dunitString.
    /// </summary>
    private const string C = " °C";
    private const string F = " °F";
    private const string M = " m";
    private const string FT = " ft";
    private static string _tunitString;
    private static string _dunitString;

    public static string TunitString
    {
      get { return _tunitString; }
    }

    public static string VoiceCommentFileName
    {
      get { return _voiceCommentFilename; }
    }
    public static bool HasVoiceComment
    {
      get { return _hasVoiceComment; }
    }

    public static FileType TypeOfFile
    {
      get { return _fileType; }
    }

    public static string Description
    {
      get { return _description; }
    }

    /// <summary>
    /// The list instances are created once and only cleared and refilled, so a list obtained from a
    /// property earlier changes with the next OpenFile call.
    /// </summary>
    private static readonly List<TextComment> _textComments = new List<TextComment>();
    public static List<TextComment> TextComments
    {
      get { return _textComments; }
    }

    private static readonly List<Spot> _spots = new List<Spot>();
    public static List<Spot> Spots
    {
      get { return _spots; }
    }

    private static readonly List<Area> _areas = new List<Area>();
    public static List<Area> Areas
    {
      get { return _areas; }
    }

    private static readonly List<Line> _lines = new List<Line>();
    public static List<Line> Lines
    {
      get { return _lines; }
    }

    private static readonly List<ExternalSensor> _externalSensors = new List<ExternalSensor>();
    public static List<ExternalSensor> ExternalSensors
    {
      get { return _externalSensors; }
    }

    private static readonly List<HumidityAlarm> _humidityAlarms = new List<HumidityAlarm>();
    public static List<HumidityAlarm> HumidityAlarms
    {
      get { return _humidityAlarms; }
    }

    private static readonly List<InsulationAlarm> _insulationAlarms = new List<InsulationAlarm>();
    public static List<InsulationAlarm> InsulationAlarms
    {
      get { return _insulationAlarms; }
    }

    public static ObjectParameters Parameters
    {
      get { return _objectParameters; }
    }

    public static CameraInformation CameraInfo
    {
      get { return _cameraInformation; }
    }

    public static FileProperties FileProps
    {
      get { return _fileProperties; }
    }

    public static ImageInformation ImageInfo
    {
      get { return _imageInfo; }
    }

    public static string FileName
    {
      get { return _fileName; }
    }

    /// <summary>
    /// Classifies the file, gathers its details and stores them in the static fields. None of its
    /// detection steps lets an exception escape; a file that is missing or unreadable ends up as
    /// NoFile with empty size and modified fields.
    /// </summary>
    public static void OpenFile(string fileName, Valvobex.Cronos.IR.TemperatureUnit tunit, Valvobex.Cronos.DistanceUnit dunit)
    {
      // Any temperature unit other than Celsius gets the Fahrenheit suffix, and any distance unit
      // other than Meters gets feet.
      _tunitString = (tunit == Valvobex.Cronos.IR.TemperatureUnit.Celsius) ? C : F;
      _dunitString = (dunit == Valvobex.Cronos.DistanceUnit.Meters) ? M : FT;


      _fileName = fileName;
      _hasVoiceComment = false;

      // The lists are cleared before detection, so a file that turns out not to be IR leaves them
      // empty.
      _textComments.Clear();
      _spots.Clear();
      _areas.Clear();
      _lines.Clear();
      _externalSensors.Clear();
      _humidityAlarms.Clear();
      _insulationAlarms.Clear();

      _fileProperties.fileName = Path.GetFileName(fileName);
      _fileProperties.createdDate = string.Empty;
      _fileProperties.createdTime = string.Empty;
      _fileProperties.modified = string.Empty;
      _fileProperties.size = string.Empty;

      // NoFile acts as the "not yet classified" marker checked by each later detection step.
      _fileType = FileType.NoFile;

      _imageInfo.min = string.Empty;
      _imageInfo.max = string.Empty;
      _fileProperties.createdDate = string.Empty;
      _fileProperties.createdTime = string.Empty;

      _cameraInformation.filter = string.Empty;
      _cameraInformation.lens = string.Empty;
      _cameraInformation.model = string.Empty;
      _cameraInformation.serialNumber = string.Empty;
      _description = string.Empty;

      try
      {
        // Every non-JPEG file passes CheckIfIRFile, so this step relies on IRIO.Open throwing for
        // files that are not IR images; the catch below then leaves the type at NoFile.
        if (CheckIfIRFile(fileName) == true)
        {
          IRImage irImage = new IRImage();
          Valvobex.Cronos.IRIO.Open(fileName, irImage);
          irImage.Temperature.Unit = tunit;
          irImage.DistanceUnit = dunit;
          // The type is set before ReadIRInformation runs, so an exception while reading details
          // keeps IRImage, with only the fields filled up to that point.
          _fileType = FileType.IRImage;
          FileInformation.ReadIRInformation(irImage);
        }
        
      }
      catch (Exception)
      {
      }

      // The image step runs only if the IR step did not classify the file. It counts as an image
      // if System.Drawing can decode it, and the extension then decides between JpegImage and
      // OtherImage.
      if (TypeOfFile == FileType.NoFile)
      {
        Stream imageFile = null;
        try
        {
          // FileShare.ReadWrite lets the file open even when another process has it open for
          // writing.
          imageFile = System.IO.File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
          // Only whether decoding throws matters here; nothing from the decoded image is kept.
          System.Drawing.Image.FromStream(imageFile);
          if (FileInformation.HasJpgExtension(fileName))
          {
            _fileType = FileType.JpegImage;
          }
          else
          {
            _fileType = FileType.OtherImage;
          }
        }
        catch
        {
        }
        finally
        {
          // imageFile stays null when File.Open itself fails, so the guard avoids a null call in
          // the finally block.
          if (imageFile != null)
          {
            imageFile.Close();
            imageFile.Dispose();
          }          
        }
      }

      // A file that exists but is neither IR nor a decodable image is still reported, as
      // OtherFile.
      if (TypeOfFile == FileType.NoFile && File.Exists(fileName))
      {
        _fileType = FileType.OtherFile;
      }

      if (TypeOfFile != FileType.NoFile)
      {
        FileInfo fi = new FileInfo(fileName);
        // Integer division plus one rounds up and never gives zero: 2048 bytes gives 3 KB and an
        // empty file gives 1 KB.
        long fsize = fi.Length / 1024 + 1;
        _fileProperties.size = fsize + " KB";
        _fileProperties.modified = fi.LastWriteTime.ToLocalTime().ToShortDateString() + " " + fi.LastWriteTime.ToLocalTime().ToShortTimeString();

        switch(TypeOfFile)
        {
          // For IR images the created date and time were already filled from the image itself by
          // ReadIRInformation.
          case FileType.IRImage:
            break;

          case FileType.OtherFile:
            _fileProperties.createdDate = fi.CreationTime.ToLocalTime().ToShortDateString();
            _fileProperties.createdTime = fi.CreationTime.ToLocalTime().ToShortTimeString();
            break;

          // Reached for JpegImage and OtherImage; the created fields come from EXIF metadata and
          // stay empty if the tag is absent.
          default:
            Image image = System.Drawing.Image.FromFile(fi.FullName);
            foreach (PropertyItem item in image.PropertyItems)
            {
              int iPropid = item.Id;
              // 0x0132 is the standard EXIF/TIFF DateTime tag; if it appears more than once, the
              // last occurrence wins.
              if (iPropid == 0x0132)
              {
                DateTime datePictureTaken = GetDatePictureTaken(item);
                _fileProperties.createdDate = datePictureTaken.ToLocalTime().ToShortDateString();
                _fileProperties.createdTime = datePictureTaken.ToShortTimeString();
              }
            }
            image.Dispose();
            break;
        }
      }
      else
      {
        _fileProperties.size = string.Empty;
        _fileProperties.modified = string.Empty;
      }
    }

    /// <summary>
    /// The comparison ignores case, so ".JPG" and ".Jpeg" both count.
    /// </summary>
    public static bool IsJpeg(string fileName)
    {
      string ext = System.IO.Path.GetExtension(fileName);
      if (ext.Equals(".jpg", StringComparison.OrdinalIgnoreCase) || ext.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
      {
        return true;
      }
      return false;
    }

    static Encoding ascii = Encoding.ASCII;
    /// <summary>
    /// Defaults to true, so every non-JPEG file is treated as a possible IR image. A JPEG counts as
    /// IR unless its EXIF association reports a plain JPEG, DeltaT or radiometric JPEG type; any
    /// other reported type keeps it as IR.
    /// </summary>
    private static bool CheckIfIRFile(string fileName)
    {
      bool isIrImage = true;
      
      try
      {
        if (IsJpeg(fileName) == true)
        {
          using (var exif = new Valvobex.Cronos.Metadata.Association.Exif())
          {
            AssociatedImage associatedImage = exif.GetAssociatedImage(fileName);

            switch (associatedImage.ImageType)
            {
              case ImageType.DeltaTImage:
              case ImageType.JpegImage:
              case ImageType.RadiometricJpeg:
                isIrImage = false;
                break;
            }
          }
        }
      }
      catch (Exception)
      {
        // A JPEG whose EXIF data cannot be read is treated as not IR, so OpenFile falls back to
        // the image test.
        isIrImage = false;
      }

      return isIrImage;
    }

    /// <summary>
    /// The EXIF DateTime value is ASCII text in the form "yyyy:MM:dd HH:mm:ss". Any parse failure
    /// returns default(DateTime), which is then shown as if it were a real date.
    /// </summary>
    private static DateTime GetDatePictureTaken(PropertyItem pi)
    {
      DateTime dt = new DateTime();
      try
      {
        string dts = ascii.GetString(pi.Value);
        // The stored string ends with a NUL terminator, and ParseExact would reject it.
        dts = dts.Replace("\0", "");
        dt = DateTime.ParseExact(dts, "yyyy:MM:dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
      }
      catch (Exception)
      {
      }
      return dt;
    }

    /// <summary>
    /// Copies everything displayable out of an opened IR image into the static fields and lists,
    /// formatting temperatures in the unit set on the image. It must run after _tunitString and
    /// _dunitString are set.
    /// </summary>
    private static void ReadIRInformation(IRImage irImage)
    {
      _hasVoiceComment = irImage.Annotations.VoiceAnnotation.HasVoiceAnnotation;

      if (_hasVoiceComment)
      {
        // The temp file name is created once per process and reused for every voice comment, so
        // each save writes into that same file.
        if (string.IsNullOrEmpty(_voiceCommentFilename))
        {
          // Create a valid temp filename that user has write persmissions on
          _voiceCommentFilename = System.IO.Path.GetTempFileName();
        }
        // Save the voice comment to the given file
        System.IO.FileStream wavfile = new System.IO.FileStream(_voiceCommentFilename, System.IO.FileMode.OpenOrCreate,
                                                        System.IO.FileAccess.Write);
        irImage.Annotations.VoiceAnnotation.Save(wavfile);
        wavfile.Close();       
      }

      _imageInfo.min = irImage.Min.Value.ToString("0.0") + _tunitString;
      _imageInfo.max = irImage.Max.Value.ToString("0.0") + _tunitString;

      _fileProperties.createdDate = irImage.DateTime.ToShortDateString();
      _fileProperties.createdTime = irImage.DateTime.ToShortTimeString();


      _objectParameters.emissivity = irImage.Emissivity.ToString("0.00");
      _objectParameters.reflTemp = irImage.ReflectedTemperature.ToString("0.0") + _tunitString;
      _objectParameters.distance = irImage.Distance.ToString("0.0") + _dunitString;
      _objectParameters.atmTemp = irImage.AtmosphericTemperature.ToString("0.0") + _tunitString;
      // Relative humidity is stored as a fraction: 0.456 becomes 45.6, which rounds to 46 and
      // shows as "46 %".
      double rh = Math.Round(irImage.RelativeHumidity * 100);
      _objectParameters.relHumidity = rh.ToString("0") + " %";

      _cameraInformation.filter = irImage.CameraInformation.Filter;
      _cameraInformation.lens = irImage.CameraInformation.Lens;
      _cameraInformation.model = irImage.CameraInformation.Model;
      _cameraInformation.serialNumber = irImage.CameraInformation.SerialNumber;

      _description = irImage.Description;
      
      foreach (TextAnnotation textAnnotation in irImage.Annotations.TextAnnotations)
      {
        _textComments.Add(new TextComment { label = textAnnotation.Label, value = textAnnotation.Value });
      }

      foreach (MeasurementSpot spot in irImage.Measurement.MeasurementSpots)
      {
        // Spot values carry the temperature unit suffix.
        _spots.Add(new Spot { label = spot.Name, value = spot.Value.Value.ToString("0.0") + _tunitString });
      }

      foreach (MeasurementRectangle rect in irImage.Measurement.MeasurementRectangles)
      {
        // Rectangle and line values are stored as bare numbers, without a unit suffix.
        _areas.Add(new Area {label = rect.Name, min = rect.Min.Value.ToString("0.0"), max = rect.Max.Value.ToString("0.0"), avg = rect.Average.Value.ToString("0.0")});
      }

      foreach (MeasurementLine line in irImage.Measurement.MeasurementLines)
      {
        _lines.Add(new Line { label = line.Name, min = line.Min.Value.ToString("0.0"), max = line.Max.Value.ToString("0.0"), avg = line.Average.Value.ToString("0.0") });
      }
      
      // Sensor objects are kept as they are, not converted to strings.
      foreach (ExternalSensor externalSensor in irImage.ExternalSensors.ExternalSensorList)
      {
        _externalSensors.Add(externalSensor);
      }

      // Polylines go into the same _lines list as straight lines, but with the unit suffix on each
      // value.
      foreach (MeasurementPolyLine polyline in irImage.Measurement.MeasurementPolyLines)
      {
        _lines.Add(new Line { label = polyline.Name, min = polyline.Min.Value.ToString("0.0") + _tunitString, max = polyline.Max.Value.ToString("0.0") + _tunitString, avg = polyline.Average.Value.ToString("0.0") + _tunitString });
      }

      foreach (Alarm alarm in irImage.Alarms.AlarmList)
      {
        Type type = alarm.GetType();
        // Alarms are matched by their runtime type name and then cast; any other alarm type is
        // skipped.
        if (type.Name == "HumidityAlarm")
        {
          Valvobex.Cronos.IR.Alarms.HumidityAlarm hAlarm = (Valvobex.Cronos.IR.Alarms.HumidityAlarm) alarm;
          // Fractions become whole percentages, e.g. 0.652 becomes 65.2, which rounds to 65.
          int currentHum = (int) Math.Round(hAlarm.RelativeAirHumidity*100.0);
          int limitHum = (int) Math.Round(hAlarm.RelativeHumidityAlarmLevel*100.0);
          // The alarm methods work in Kelvin, so the result is converted to the image's current
          // unit before formatting.
          double tempLimit = irImage.Temperature.CurrentFromKelvin(hAlarm.CalculateRelativeHumidityAlarmTemperature());
          
          _humidityAlarms.Add(new HumidityAlarm
                       {
                        relHumidity = currentHum +" %", 
                        atmTemp = irImage.Temperature.CurrentFromKelvin(hAlarm.AtmosphericTemperature).ToString("0.0") + _tunitString,
                        relHumidityLimit = limitHum +" %",
                        alarmTemp = tempLimit.ToString("0.0") + _tunitString
                       });
        }
        else if (type.Name == "InsulationAlarm")
        {
          Valvobex.Cronos.IR.Alarms.InsulationAlarm iAlarm = (Valvobex.Cronos.IR.Alarms.InsulationAlarm)alarm;
          // The insulation factor is shown as a percentage: 0.75 gives "75 %".
          int currentIndex = (int) Math.Round(iAlarm.InsulationFactor * 100.0);
          _insulationAlarms.Add( new InsulationAlarm
                       {
                         indoorTemp = irImage.Temperature.CurrentFromKelvin(iAlarm.IndoorAirTemperature).ToString("0.0") + _tunitString,
                         outdoorTemp = irImage.Temperature.CurrentFromKelvin(iAlarm.OutdoorAirTemperature).ToString("0.0") + _tunitString,
                         thermalIndex = currentIndex +" %",
                         alarmTemp = irImage.Temperature.CurrentFromKelvin(iAlarm.InsulationLimit()).ToString("0.0") + _tunitString
                       });
        }
      }
    }

    /// <summary>
    /// Does the same case-insensitive JPEG extension test as IsJpeg, by lowercasing the extension
    /// first.
    /// </summary>
    private static bool HasJpgExtension(string fileName)
    {
      string ext = System.IO.Path.GetExtension(fileName).ToLower();
      if (ext == ".jpg" || ext == ".jpeg") return true;
      return false;
    }
  }
}
