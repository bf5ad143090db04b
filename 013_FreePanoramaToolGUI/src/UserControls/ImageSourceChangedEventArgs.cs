namespace FreePanoramaTool.GUI.UserControls
{
    /// <summary>
    /// Contains an enum Source and an the path of a selected folder. Note that path will not
    /// be present if source is Collection instead of Folder.
    /// </summary>
    public class ImageSourceChangedEventArgs: System.EventArgs
    {
        /// <summary>
        /// The current image source
        /// </summary>
        private readonly ImageSourceControl.Source _imageSource;
        /// <summary>
        /// The path of a selected folder, is null if no folder is selected
        /// </summary>
        private readonly string _selectedPath;


        /// <summary>
        /// Simple constructor storing the arguments
        /// </summary>
        /// <param name="imageSource">the image source</param>
        /// <param name="selectedPath">the selected path</param>
        public ImageSourceChangedEventArgs(ImageSourceControl.Source imageSource, string selectedPath)
        {
            // Both values are fixed here. With readonly fields and no setters, an instance never
            // changes after construction.
            _imageSource = imageSource;
            // Stored as given with no check, so it may be null.
            _selectedPath = selectedPath;
        }

        /// <summary>
        /// Getter for image source
        /// </summary>
        public ImageSourceControl.Source ImageSource
        {
            get { return _imageSource; }
        }

        /// <summary>
        /// Getter for path. Note that setter isn't present.
        /// </summary>
        public string SelectedPath
        {
            // This can return null, so readers must handle that case.
            get { return _selectedPath; }
        }

    }
}
