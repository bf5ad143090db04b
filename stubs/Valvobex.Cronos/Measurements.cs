// Stand-in for the maker's imaging SDK; not the real library.
// Measurements hold their place in the image; their values are computed from its pixels.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Valvobex.Cronos.IR;

namespace Valvobex.Cronos.IR.Measurements
{
    public abstract class MeasurementObject
    {
        protected MeasurementObject(string name) { Name = name; }
        public string Name { get; set; }
        internal IRImage Image { get; set; }
        internal abstract IEnumerable<Point> Points();
        private IEnumerable<double> Kelvins() => Image.ObjectKelvins(Points()).DefaultIfEmpty(0);
        public MeasuredValue Min => Image.Current(Kelvins().Min());
        public MeasuredValue Max => Image.Current(Kelvins().Max());
        public MeasuredValue Average => Image.Current(Kelvins().Average());
    }

    public class MeasurementSpot : MeasurementObject
    {
        public MeasurementSpot(string name, int x, int y) : base(name) { X = x; Y = y; }
        public int X { get; set; }
        public int Y { get; set; }
        public MeasuredValue Value => Average;
        internal override IEnumerable<Point> Points() { yield return new Point(X, Y); }
    }

    public class MeasurementRectangle : MeasurementObject
    {
        public MeasurementRectangle(string name, Rectangle bounds) : base(name) { Bounds = bounds; }
        public Rectangle Bounds { get; set; }
        internal override IEnumerable<Point> Points() =>
            Enumerable.Range(Bounds.Top, Bounds.Height).SelectMany(y => Enumerable.Range(Bounds.Left, Bounds.Width).Select(x => new Point(x, y)));
    }

    public class MeasurementPolyLine : MeasurementObject
    {
        public MeasurementPolyLine(string name, IEnumerable<Point> vertices) : base(name) { Vertices = vertices.ToList(); }
        public List<Point> Vertices { get; private set; }

        /// <summary>The pixels along each segment, one per step of the longer axis.</summary>
        internal override IEnumerable<Point> Points()
        {
            for (int i = 0; i + 1 < Vertices.Count; i++)
            {
                Point a = Vertices[i], b = Vertices[i + 1];
                int steps = Math.Max(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y));
                for (int s = 0; s <= steps; s++)
                    yield return new Point(a.X + (b.X - a.X) * s / Math.Max(1, steps), a.Y + (b.Y - a.Y) * s / Math.Max(1, steps));
            }
        }
    }

    public class MeasurementLine : MeasurementPolyLine
    {
        public MeasurementLine(string name, Point start, Point end) : base(name, new[] { start, end }) { }
    }

    /// <summary>A list of measurements that belong to one image.</summary>
    public class MeasurementCollection<T> : Collection<T> where T : MeasurementObject
    {
        private readonly IRImage _image;
        internal MeasurementCollection(IRImage image) { _image = image; }

        protected override void InsertItem(int index, T item)
        {
            item.Image = _image;
            base.InsertItem(index, item);
        }
    }

    public class MeasurementSpotCollection : MeasurementCollection<MeasurementSpot> { internal MeasurementSpotCollection(IRImage image) : base(image) { } }
    public class MeasurementRectangleCollection : MeasurementCollection<MeasurementRectangle> { internal MeasurementRectangleCollection(IRImage image) : base(image) { } }
    public class MeasurementLineCollection : MeasurementCollection<MeasurementLine> { internal MeasurementLineCollection(IRImage image) : base(image) { } }
    public class MeasurementPolyLineCollection : MeasurementCollection<MeasurementPolyLine> { internal MeasurementPolyLineCollection(IRImage image) : base(image) { } }

    public class Measurement
    {
        internal Measurement(IRImage image)
        {
            MeasurementSpots = new MeasurementSpotCollection(image);
            MeasurementRectangles = new MeasurementRectangleCollection(image);
            MeasurementLines = new MeasurementLineCollection(image);
            MeasurementPolyLines = new MeasurementPolyLineCollection(image);
        }

        public MeasurementSpotCollection MeasurementSpots { get; private set; }
        public MeasurementRectangleCollection MeasurementRectangles { get; private set; }
        public MeasurementLineCollection MeasurementLines { get; private set; }
        public MeasurementPolyLineCollection MeasurementPolyLines { get; private set; }
    }
}

namespace Valvobex.Cronos.IR.Alarms
{
    public abstract class Alarm
    {
    }

    /// <summary>
    /// Warns where a surface is cold enough for the air's humidity to reach the alarm level on it.
    /// Temperatures in Kelvin, humidities as fractions.
    /// </summary>
    public class HumidityAlarm : Alarm
    {
        public double RelativeAirHumidity { get; set; }
        public double RelativeHumidityAlarmLevel { get; set; }
        public double AtmosphericTemperature { get; set; }

        /// <summary>The surface temperature (K) at which the air, cooled there, reaches the alarm humidity (Magnus formula).</summary>
        public double CalculateRelativeHumidityAlarmTemperature()
        {
            const double a = 17.62, b = 243.12;
            double t = AtmosphericTemperature - 273.15;
            double vapour = RelativeAirHumidity * Math.Exp(a * t / (b + t));
            double gamma = Math.Log(vapour / RelativeHumidityAlarmLevel);
            return b * gamma / (a - gamma) + 273.15;
        }
    }

    /// <summary>Warns where a wall's inner surface is colder than the insulation factor allows. Temperatures in Kelvin.</summary>
    public class InsulationAlarm : Alarm
    {
        public double InsulationFactor { get; set; }
        public double IndoorAirTemperature { get; set; }
        public double OutdoorAirTemperature { get; set; }

        /// <summary>The lowest inner surface temperature (K) the factor allows.</summary>
        public double InsulationLimit() => OutdoorAirTemperature + InsulationFactor * (IndoorAirTemperature - OutdoorAirTemperature);
    }
}

namespace Valvobex.Cronos.Metadata
{
    public enum ExternalSensorQuantity
    {
        Unknown, DC_Voltage, AC_Voltage, Resistance, Capacitance, Temperature, RelativeHumidity,
        RelativeHumdity2, AbsoluteHumidity, AbsoluteHumidity2, Pressure, Frequency,
    }

    public enum ExternalSensorAuxiliary { None, AC, DewPoint, Ambient, IR, Reference }

    /// <summary>A reading of an instrument (a meter linked to the camera) stored with the image.</summary>
    public class ExternalSensorValue
    {
        public ExternalSensorQuantity Quantity { get; set; }
        public ExternalSensorAuxiliary Auxiliary { get; set; }
        public double Value { get; set; }
        public bool IsDifferential { get; set; }
    }

    public class ExternalSensor
    {
        public int LoopCounter { get; set; }
        public ExternalSensorValue Value { get; set; } = new ExternalSensorValue();
    }
}
