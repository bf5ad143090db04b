using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Valvobex.Cronos;
using Valvobex.Cronos.IR;
using Valvobex.Cronos.IR.Alarms;
using Valvobex.Cronos.IR.Measurements;
using Valvobex.Cronos.Metadata;

namespace Reporting.Tests
{
    /// <summary>Makes the image files the tests read: photos with EXIF tags, and IR images.</summary>
    static class ImageFiles
    {
        /// <summary>An EXIF tag: its id, TIFF type (2 ASCII, 3 SHORT, 5 RATIONAL) and value bytes.</summary>
        public struct Tag
        {
            public ushort Id, Type;
            public uint Count;
            public byte[] Value;
            public bool InExifIfd;

            /// <summary>
            /// Count includes the terminating NUL, so "abc" is stored as 4 bytes.
            /// </summary>
            public static Tag Ascii(ushort id, string text, bool exif = false) =>
                new Tag { Id = id, Type = 2, Count = (uint)text.Length + 1, Value = Encoding.ASCII.GetBytes(text + "\0"), InExifIfd = exif };

            public static Tag Rational(ushort id, uint numerator, uint denominator, bool exif = false) =>
                new Tag { Id = id, Type = 5, Count = 1, Value = BitConverter.GetBytes(numerator).Concat(BitConverter.GetBytes(denominator)).ToArray(), InExifIfd = exif };
        }

        /// <summary>A photo that carries the tags in an EXIF segment (IFD0, and the Exif IFD for the marked ones).</summary>
        public static string Photo(string path, params Tag[] tags)
        {
            string plain = Pictures.Jpeg(path, Color.Gray);
            byte[] jpeg = File.ReadAllBytes(plain);
            var ifd0 = tags.Where(t => !t.InExifIfd).ToList();
            var exif = tags.Where(t => t.InExifIfd).ToList();
            if (exif.Count > 0)
                ifd0.Add(new Tag { Id = 0x8769, Type = 4, Count = 1, Value = new byte[4] });
            // Offsets count from the start of the TIFF header, and its first 8 bytes come before
            // IFD0. For example, one 20-byte ASCII tag plus the pointer gives 8 + 2 + 24 + 4 + 20
            // = 58.
            int exifStart = 8 + IfdSize(ifd0);
            if (exif.Count > 0)
                ifd0[ifd0.Count - 1] = new Tag { Id = 0x8769, Type = 4, Count = 1, Value = BitConverter.GetBytes((uint)exifStart) };
            var tiff = new List<byte>(Encoding.ASCII.GetBytes("II*\0"));
            tiff.AddRange(BitConverter.GetBytes(8u));
            tiff.AddRange(Ifd(ifd0, 8));
            if (exif.Count > 0)
                tiff.AddRange(Ifd(exif, exifStart));
            byte[] app1 = Encoding.ASCII.GetBytes("Exif\0\0").Concat(tiff).ToArray();
            // The APP1 length is big-endian and counts its own 2 bytes but not the marker, so the
            // segment must stay under 65536 bytes.
            var output = new List<byte> { 0xFF, 0xD8, 0xFF, 0xE1, (byte)((app1.Length + 2) >> 8), (byte)(app1.Length + 2) };
            output.AddRange(app1);
            // The plain JPEG's own SOI marker (2 bytes) is dropped, because one was already
            // written in front of APP1.
            output.AddRange(jpeg.Skip(2));
            File.WriteAllBytes(path, output.ToArray());
            return path;
        }

        /// <summary>
        /// Values over 4 bytes go out of line and are padded to an even length. A 21-byte value
        /// takes (21 + 1) &amp; ~1 = 22 bytes.
        /// </summary>
        static int IfdSize(List<Tag> tags) => 2 + 12 * tags.Count + 4 + tags.Where(t => t.Value.Length > 4).Sum(t => (t.Value.Length + 1) & ~1);

        static List<byte> Ifd(List<Tag> tags, int start)
        {
            var entries = new List<byte>(BitConverter.GetBytes((ushort)tags.Count));
            var data = new List<byte>();
            // Out-of-line data follows the count (2), the 12-byte entries and the 4-byte next-IFD
            // offset.
            int dataStart = start + 2 + 12 * tags.Count + 4;
            // Entries are written in ascending tag order, as TIFF expects, and data offsets are
            // assigned in that same order.
            foreach (Tag t in tags.OrderBy(t => t.Id))
            {
                entries.AddRange(BitConverter.GetBytes(t.Id));
                entries.AddRange(BitConverter.GetBytes(t.Type));
                entries.AddRange(BitConverter.GetBytes(t.Count));
                if (t.Value.Length <= 4)
                    entries.AddRange(t.Value.Concat(new byte[4 - t.Value.Length]));
                else
                {
                    entries.AddRange(BitConverter.GetBytes((uint)(dataStart + data.Count)));
                    data.AddRange(t.Value);
                    if (data.Count % 2 == 1)
                        data.Add(0);
                }
            }
            // A next-IFD offset of 0 ends the chain.
            entries.AddRange(BitConverter.GetBytes(0u));
            entries.AddRange(data);
            return entries;
        }

        /// <summary>
        /// An IR image of 8 x 6 pixels at 20 °C apparent with a hot pixel (3,2) of 50 °C, saved with
        /// the SDK stand-in, with parameters, camera, comments, measurements, alarms and a sensor.
        /// </summary>
        public static IRImage IR(string path, Action<IRImage> change = null)
        {
            var image = new IRImage(8, 6, 293.15);
            image.Frame[3, 2] = IRFrame.SignalOfKelvin(323.15);
            image.Emissivity = 1.0;
            image.ReflectedTemperature = 20;
            image.AtmosphericTemperature = 21;
            image.Distance = 2.5;
            image.RelativeHumidity = 0.456;
            image.Description = "North wall";
            image.DateTime = new DateTime(2020, 5, 3, 14, 22, 0);
            image.CameraInformation.Model = "T-640";
            image.CameraInformation.Lens = "25 deg";
            image.CameraInformation.Filter = "None";
            image.CameraInformation.SerialNumber = "12345";
            image.Annotations.TextAnnotations.Add(new TextAnnotation("Building", "B2"));
            image.Measurement.MeasurementSpots.Add(new MeasurementSpot("Sp1", 3, 2));
            image.Measurement.MeasurementRectangles.Add(new MeasurementRectangle("Bx1", new Rectangle(2, 1, 3, 3)));
            image.Measurement.MeasurementLines.Add(new MeasurementLine("Li1", new Point(0, 2), new Point(7, 2)));
            image.Alarms.AlarmList.Add(new HumidityAlarm { RelativeAirHumidity = 0.5, RelativeHumidityAlarmLevel = 0.8, AtmosphericTemperature = 293.15 });
            image.Alarms.AlarmList.Add(new InsulationAlarm { InsulationFactor = 0.6, IndoorAirTemperature = 293.15, OutdoorAirTemperature = 273.15 });
            image.ExternalSensors.ExternalSensorList.Add(new ExternalSensor { LoopCounter = 1, Value = new ExternalSensorValue { Quantity = ExternalSensorQuantity.DC_Voltage, Value = 12.5 } });
            // The caller's changes are applied before saving, so they end up in the file.
            change?.Invoke(image);
            using (FileStream file = File.Create(path))
                IRIO.Save(file, image, null, null);
            return image;
        }
    }
}
