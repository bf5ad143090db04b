using System;

namespace WizardClassLibrary
{
    /// <summary>A property of a report (such as the customer or the inspector): a label and its value.</summary>
    [Serializable]
    public class ReportProperty
    {
        public string PropertyLabel { get; set; }
        public string PropertyValue { get; set; }
    }
}
