using System;

namespace ProWizard.Objects
{
	/// <summary>
	/// A text comment as the text comments list edits it; each change is told to the list.
	/// </summary>
	public class ExTextComment : BaseView
	{
		private string imageName;
		private string commentLabel;
		private string commentValue;

		/// <summary>The image the comment belongs to; the list groups the comments by it.</summary>
		public String ImageName
		{
			get { return imageName; }
			set
			{
				imageName = value;
				OnPropertyChanged("ImageName");
			}
		}

		public String CommentLabel
		{
			get { return commentLabel; }
			set
			{
				commentLabel = value;
				OnPropertyChanged("CommentLabel");
			}
		}

		public String CommentValue
		{
			get { return commentValue; }
			set
			{
				commentValue = value;
				OnPropertyChanged("CommentValue");
			}
		}
	}
}
