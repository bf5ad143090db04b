using VALVOBEX.Common.Utilities;

namespace VALVOBEX.Therma.Image
{
	/// <summary>
	/// Defines an isotherm.
	/// </summary>
	public class Isotherm
	{
		private string m_Label;
		/// <summary>
		/// Low and High are stored as given. The constructor does not check that low is at most
		/// high, so readers should not assume that order.
		/// </summary>
		private double m_Low;
		private double m_High;

		/// <summary>
		/// Initializes a new instance of the VALVOBEX.Therma.Image Istherm class.
		/// </summary>
		/// <param name="label">label of isotherm.</param>
		/// <param name="low">low end of isotherm</param>
		/// <param name="high">high end of isotherm</param>
		public Isotherm(string label, double low, double high)
		{
			m_Label = label;
			m_Low = low;
			m_High = high;
		}

		/// <summary>
		/// Gets the label of the isotherm
		/// </summary>
		public string Label
		{
			get
			{
				return m_Label;
			}
		}

		/// <summary>
		/// Gets the low end of the isotherm
		/// </summary>
		public double Low
		{
			get
			{
				return m_Low;
			}
		}

		/// <summary>
		/// Gets the high end of the isotherm.
		/// </summary>
		public double High
		{
			get
			{
				return m_High;
			}
		}
	}
}
