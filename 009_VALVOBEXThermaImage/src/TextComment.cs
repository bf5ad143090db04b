namespace VALVOBEX.Therma.Image
{
	/// <summary>
	/// Summary description for TextComment.
	/// </summary>
	public class TextComment
	{
		private string m_Label;
		private string m_Value;

		/// <summary>
		/// Initializes a new instance of the VALVOBEX.Therma.Image TextComment class.
		/// </summary>
		/// <param name="label">label of comment.</param>
		/// <param name="value">value of comment.</param>
		public TextComment(string label, string value)
		{
			// Label and value are fixed here, and nulls are stored as given. Without setters,
			// editing a comment means building a new TextComment.
			m_Label = label;
			m_Value = value;
		}

		/// <summary>
		/// Gets the label of this comment.
		/// </summary>
		public string Label
		{
			get
			{
				return m_Label;
			}
		}

		/// <summary>
		/// Gets the value of the cooment.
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
