using System;

namespace WizardClassLibrary
{
    /// <summary>A text comment of a report image or template slot: a label and its value.</summary>
    [Serializable]
    public class TextComment
    {
        public string CommentLabel { get; set; }
        public string CommentValue { get; set; }
    }
}
