// Stand-in for the maker's imaging SDK; not the real library.
// The data of an IR file, as the key/value lines of JpegSegment. Temperatures in Kelvin,
// distances in metres, humidities as fractions, numbers in invariant culture; the signal is
// base64 of little-endian 16-bit values, row by row; list entries are Key.N with tab-separated
// fields.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Valvobex.Cronos.IO;
using Valvobex.Cronos.IR.Alarms;
using Valvobex.Cronos.IR.Formats;
using Valvobex.Cronos.IR.Measurements;
using Valvobex.Cronos.Metadata;

namespace Valvobex.Cronos.IR
{
    internal static class IRFile
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly string[] Own =
        {
            "ImageType", "Width", "Height", "Signal", "Emissivity", "ReflectedTemperature", "AtmosphericTemperature",
            "Distance", "RelativeHumidity", "Description", "DateTime", "CameraModel", "CameraLens", "CameraFilter",
            "CameraSerialNumber", "ColorDistribution", "FusionMode", "Voice", "Sketch",
        };
        private static readonly string[] Lists = { "Text.", "Spot.", "Box.", "Line.", "PolyLine.", "Alarm.", "Sensor." };

        private static string N(double value) => value.ToString("R", Inv);
        private static double D(string text) => double.Parse(text, Inv);

        public static Dictionary<string, string> Write(IRImage image)
        {
            var v = new Dictionary<string, string>(image.Other);
            IRFrame frame = image.Frame;
            var signal = new byte[frame.Signal.Length * 2];
            Buffer.BlockCopy(frame.Signal, 0, signal, 0, signal.Length);
            v["ImageType"] = ImageType.Radiometric.ToString();
            v["Width"] = frame.Width.ToString(Inv);
            v["Height"] = frame.Height.ToString(Inv);
            v["Signal"] = Convert.ToBase64String(signal);
            v["Emissivity"] = N(image.Emissivity);
            v["ReflectedTemperature"] = N(image.ReflectedKelvin);
            v["AtmosphericTemperature"] = N(image.AtmosphericKelvin);
            v["Distance"] = N(image.DistanceMeters);
            v["RelativeHumidity"] = N(image.RelativeHumidity);
            v["Description"] = image.Description;
            v["DateTime"] = image.DateTime.ToString("o", Inv);
            v["CameraModel"] = image.CameraInformation.Model;
            v["CameraLens"] = image.CameraInformation.Lens;
            v["CameraFilter"] = image.CameraInformation.Filter;
            v["CameraSerialNumber"] = image.CameraInformation.SerialNumber;
            v["ColorDistribution"] = frame.ColorDistribution.ToString();
            v["FusionMode"] = frame.Mode.ToString();
            if (image.Annotations.VoiceAnnotation.HasVoiceAnnotation)
                v["Voice"] = Convert.ToBase64String(image.Annotations.VoiceAnnotation.Wave);
            if (frame.Sketch != null)
            {
                var png = new MemoryStream();
                frame.Sketch.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                v["Sketch"] = Convert.ToBase64String(png.ToArray());
            }
            AddList(v, "Text.", image.Annotations.TextAnnotations.Select(t => new[] { t.Label, t.Value }));
            AddList(v, "Spot.", image.Measurement.MeasurementSpots.Select(s => new[] { s.Name, s.X.ToString(Inv), s.Y.ToString(Inv) }));
            AddList(v, "Box.", image.Measurement.MeasurementRectangles.Select(r => new[] { r.Name, r.Bounds.X.ToString(Inv), r.Bounds.Y.ToString(Inv), r.Bounds.Width.ToString(Inv), r.Bounds.Height.ToString(Inv) }));
            AddList(v, "Line.", image.Measurement.MeasurementLines.Select(l => new[] { l.Name, Points(l.Vertices) }));
            AddList(v, "PolyLine.", image.Measurement.MeasurementPolyLines.Select(l => new[] { l.Name, Points(l.Vertices) }));
            AddList(v, "Alarm.", image.Alarms.AlarmList.Select(AlarmFields).Where(f => f != null));
            AddList(v, "Sensor.", image.ExternalSensors.ExternalSensorList.Select(s => new[]
            {
                s.LoopCounter.ToString(Inv), s.Value.Quantity.ToString(), s.Value.Auxiliary.ToString(), N(s.Value.Value), s.Value.IsDifferential.ToString(),
            }));
            return v;
        }

        public static void Read(IRImage image, Dictionary<string, string> v)
        {
            int width = int.Parse(v["Width"], Inv), height = int.Parse(v["Height"], Inv);
            byte[] bytes = Convert.FromBase64String(v["Signal"]);
            var signal = new ushort[width * height];
            Buffer.BlockCopy(bytes, 0, signal, 0, Math.Min(bytes.Length, signal.Length * 2));
            image.Frame.Resize(width, height, signal);
            image.Emissivity = D(Get(v, "Emissivity", "0.95"));
            image.ReflectedKelvin = D(Get(v, "ReflectedTemperature", "293.15"));
            image.AtmosphericKelvin = D(Get(v, "AtmosphericTemperature", "293.15"));
            image.DistanceMeters = D(Get(v, "Distance", "1"));
            image.RelativeHumidity = D(Get(v, "RelativeHumidity", "0.5"));
            image.Description = Get(v, "Description", string.Empty);
            image.DateTime = DateTime.Parse(Get(v, "DateTime", DateTime.Now.ToString("o", Inv)), Inv, DateTimeStyles.RoundtripKind);
            image.CameraInformation.Model = Get(v, "CameraModel", string.Empty);
            image.CameraInformation.Lens = Get(v, "CameraLens", string.Empty);
            image.CameraInformation.Filter = Get(v, "CameraFilter", string.Empty);
            image.CameraInformation.SerialNumber = Get(v, "CameraSerialNumber", string.Empty);
            image.Frame.ColorDistribution = (ColorDistribution)Enum.Parse(typeof(ColorDistribution), Get(v, "ColorDistribution", "HistogramEqualization"));
            image.Frame.Mode = (FusionMode)Enum.Parse(typeof(FusionMode), Get(v, "FusionMode", "None"));
            image.Annotations.VoiceAnnotation.Wave = v.ContainsKey("Voice") ? Convert.FromBase64String(v["Voice"]) : null;
            image.Frame.Sketch = v.ContainsKey("Sketch") ? System.Drawing.Image.FromStream(new MemoryStream(Convert.FromBase64String(v["Sketch"]))) : null;

            image.Annotations.TextAnnotations.Clear();
            foreach (string[] f in ReadList(v, "Text."))
                image.Annotations.TextAnnotations.Add(new TextAnnotation(f[0], f[1]));
            Measurement m = image.Measurement;
            m.MeasurementSpots.Clear();
            m.MeasurementRectangles.Clear();
            m.MeasurementLines.Clear();
            m.MeasurementPolyLines.Clear();
            foreach (string[] f in ReadList(v, "Spot."))
                m.MeasurementSpots.Add(new MeasurementSpot(f[0], int.Parse(f[1], Inv), int.Parse(f[2], Inv)));
            foreach (string[] f in ReadList(v, "Box."))
                m.MeasurementRectangles.Add(new MeasurementRectangle(f[0], new Rectangle(int.Parse(f[1], Inv), int.Parse(f[2], Inv), int.Parse(f[3], Inv), int.Parse(f[4], Inv))));
            foreach (string[] f in ReadList(v, "Line."))
            {
                List<Point> ends = ParsePoints(f[1]);
                m.MeasurementLines.Add(new MeasurementLine(f[0], ends[0], ends[1]));
            }
            foreach (string[] f in ReadList(v, "PolyLine."))
                m.MeasurementPolyLines.Add(new MeasurementPolyLine(f[0], ParsePoints(f[1])));
            image.Alarms.AlarmList.Clear();
            foreach (string[] f in ReadList(v, "Alarm."))
                image.Alarms.AlarmList.Add(f[0] == "Humidity"
                    ? (Alarm)new HumidityAlarm { RelativeAirHumidity = D(f[1]), RelativeHumidityAlarmLevel = D(f[2]), AtmosphericTemperature = D(f[3]) }
                    : new InsulationAlarm { InsulationFactor = D(f[1]), IndoorAirTemperature = D(f[2]), OutdoorAirTemperature = D(f[3]) });
            image.ExternalSensors.ExternalSensorList.Clear();
            foreach (string[] f in ReadList(v, "Sensor."))
                image.ExternalSensors.ExternalSensorList.Add(new ExternalSensor
                {
                    LoopCounter = int.Parse(f[0], Inv),
                    Value = new ExternalSensorValue
                    {
                        Quantity = (ExternalSensorQuantity)Enum.Parse(typeof(ExternalSensorQuantity), f[1]),
                        Auxiliary = (ExternalSensorAuxiliary)Enum.Parse(typeof(ExternalSensorAuxiliary), f[2]),
                        Value = D(f[3]),
                        IsDifferential = bool.Parse(f[4]),
                    },
                });
            image.Other = v.Where(p => !Own.Contains(p.Key) && !Lists.Any(p.Key.StartsWith)).ToDictionary(p => p.Key, p => p.Value);
        }

        private static string[] AlarmFields(Alarm alarm)
        {
            var humidity = alarm as HumidityAlarm;
            if (humidity != null)
                return new[] { "Humidity", N(humidity.RelativeAirHumidity), N(humidity.RelativeHumidityAlarmLevel), N(humidity.AtmosphericTemperature) };
            var insulation = alarm as InsulationAlarm;
            return insulation == null ? null : new[] { "Insulation", N(insulation.InsulationFactor), N(insulation.IndoorAirTemperature), N(insulation.OutdoorAirTemperature) };
        }

        private static string Get(Dictionary<string, string> v, string key, string fallback)
        {
            string text;
            return v.TryGetValue(key, out text) ? text : fallback;
        }

        private static string Points(IEnumerable<Point> points) => string.Join(";", points.Select(p => p.X.ToString(Inv) + "," + p.Y.ToString(Inv)));

        private static List<Point> ParsePoints(string text) =>
            text.Split(';').Select(p => p.Split(',')).Select(p => new Point(int.Parse(p[0], Inv), int.Parse(p[1], Inv))).ToList();

        private static void AddList(Dictionary<string, string> v, string prefix, IEnumerable<string[]> entries)
        {
            int n = 0;
            foreach (string[] fields in entries)
                v[prefix + n++] = string.Join("\t", fields.Select(f => (f ?? string.Empty).Replace('\t', ' ')));
        }

        private static IEnumerable<string[]> ReadList(Dictionary<string, string> v, string prefix)
        {
            for (int n = 0; v.ContainsKey(prefix + n); n++)
                yield return v[prefix + n].Split('\t');
        }
    }
}
