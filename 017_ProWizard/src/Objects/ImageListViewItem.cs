namespace ProWizard.Objects
{
    /// <summary>
    /// An image of the search results as the Simple Wizard lists it, with the file's size and
    /// date for the details view.
    /// </summary>
    public class ImageListViewItem : NewReport.Objects.ImageListViewItem
    {
        public string FileSize { get; set; }
        public string DateModified { get; set; }
    }
}
