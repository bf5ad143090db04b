namespace VALVOBEX.Therma.Image
{
	/// <summary>
	/// Defines a formula.
	/// </summary>
	public class Formula
	{
		/// <summary>
		/// Both values are set only by the constructor and may be null. There are no setters, so a
		/// changed formula needs a new instance.
		/// </summary>
		private string m_Label;
		private string m_Value;

		/// <summary>
		/// Initializes a new instance of the VALVOBEX.Therma.Image Formula class.
		/// </summary>
		/// <param name="label">label of formula.</param>
		/// <param name="value">value of formula.</param>
		public Formula(string label, string value)
		{
			m_Label = label;
			m_Value = value;
		}

		/// <summary>
		/// Gets the label of the formula.
		/// </summary>
		public string Label
		{
			get
			{
				return m_Label;
			}
		}

		/// <summary>
		/// Gets the value of the formula
		/// </summary>
		public string Value
		{
			get
			{
				return m_Value;
			}
		}
	}
}
