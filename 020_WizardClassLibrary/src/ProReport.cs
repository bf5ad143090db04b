using System;
using System.Collections.Generic;

namespace WizardClassLibrary
{
    /// <summary>
    /// A report for the Word add-in to create: the template, the pages made from its image page,
    /// the template pages to put before and after them, and the report's properties.
    /// </summary>
    [Serializable]
    public class ProReport
    {
        public string Template { get; set; }
        public List<ProReportPage> ReportPages { get; set; } = new List<ProReportPage>();
        public List<ReportProperty> ReportProperties { get; set; } = new List<ReportProperty>();
        public List<int> IntroPageNumbers { get; set; } = new List<int>();
        public List<int> SummaryPageNumbers { get; set; } = new List<int>();
    }
}
