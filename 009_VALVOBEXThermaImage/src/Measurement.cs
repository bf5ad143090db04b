using VALVOBEX.Common.Utilities;

namespace VALVOBEX.Therma.Image
{
	/// <summary>
	/// Defines the different types of measurmentsavailable.
	/// </summary>
	public enum MeasurementType
	{
		/// <summary>
		/// Spot meter measurement.
		/// </summary>
		Spot,
		/// <summary>
		/// Area measurement.
		/// </summary> 
		Area
	}

	/// <summary>
	/// Defines a measurment.
	/// </summary>
	public class Measurement
	{
		/// <summary>
		/// Every field is set once by the constructor and exposed read-only, so a Measurement does
		/// not change after creation.
		/// </summary>
		private MeasurementType m_MeasurmentType;
		private string m_Label;
		/// <summary>
		/// Min, max and average are stored as given. Nothing here checks that min &lt;= average
		/// &lt;= max or records a temperature unit.
		/// </summary>
		private double m_MinTemp;
		private double m_MaxTemp;
		private double m_AvarageTemp;
		/// <summary>
		/// Emissivity is a float here, while ObjectParameters.Emis is a double. Passing that double
		/// in needs a cast that may round the last digits.
		/// </summary>
		private float m_Emissivity;

		/// <summary>
		/// Initializes a new instance of the VALVOBEX.Therma.Image Measurement class.
		/// </summary>
		/// <param name="measurmentType">type of this measurement. either spot or area.</param>
		/// <param name="label">label of this measurement.</param>
		/// <param name="minTemp">minimum of temperature of this measurement.</param>
		/// <param name="maxTemp">maximum temperature of this measurement.</param>
		/// <param name="avarageTemp">average temperature of this measurement.</param>
		/// <param name="emissivity">emissivity of the measured object.</param>
		public Measurement(MeasurementType measurmentType,
						   string label, 
						   double minTemp, 
						   double maxTemp, 
						   double avarageTemp, 
						   float  emissivity)
		{
			m_MeasurmentType = measurmentType;
			m_Label = label;
			m_MinTemp = minTemp;
			m_MaxTemp = maxTemp;
			m_AvarageTemp = avarageTemp;
			m_Emissivity = emissivity;
		}

		#region Properties
		/// <summary>
		/// Gets the measurement type of this measurement.
		/// </summary>
		public MeasurementType MeasurmentType
		{
			get
			{
				return m_MeasurmentType;
			}
		}

		/// <summary>
		/// Gets the label of this measurement.
		/// </summary>
		public string Label
		{
			get
			{
				return m_Label;
			}
		}

		/// <summary>
		/// Gets the min temperature of this measurement.
		/// </summary>
		public double MinTemp
		{
			get
			{
				return m_MinTemp;
			}
		}

		/// <summary>
		/// Gets the maximum temperature of this measurement.
		/// </summary>
		public double MaxTemp
		{
			get
			{
				return m_MaxTemp;
			}
		}

		/// <summary>
		/// Gets the average temperature of this measurement.
		/// </summary>
		public double AvarageTemp
		{
			get
			{
				return m_AvarageTemp;
			}
		}

		/// <summary>
		/// Gets the emissivity.
		/// </summary>
		public float Emissivity
		{
			get
			{
				return m_Emissivity;
			}
		}
		#endregion
	}
}
