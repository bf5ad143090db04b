/*
 * Accepts files dropped on the control, adds a thumbnail for each to a scrolling wrap panel, and
 * raises addImage with each path.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Mosaik
{
    /// <summary>
    /// A grid that takes image files dropped on it, shows each as a thumbnail and announces it
    /// through addImage.
    /// </summary>
    public class MainDisplayGrid : UserControl
    {
        public delegate void AddImage(string fileName);

        public event AddImage addImage;

        private readonly WrapPanel _images = new WrapPanel();

        public MainDisplayGrid()
        {
            AllowDrop = true;
            Content = new ScrollViewer { Content = _images };
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // Only file drops show the copy cursor; any other data is refused.
            e.Effects = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            var files = e.Data.GetData(DataFormats.FileDrop, true) as string[];
            if (files == null)
                return;
            foreach (string file in files)
            {
                // File.Exists is false for folders and missing paths, so these are skipped without
                // notice.
                if (!File.Exists(file))
                    continue;
                var picture = new BitmapImage();
                picture.BeginInit();
                // OnLoad reads the whole file at EndInit, so the file isn't held open afterwards.
                // DecodePixelWidth 120 decodes only a bitmap that matches the Image width.
                picture.CacheOption = BitmapCacheOption.OnLoad;
                picture.UriSource = new Uri(file);
                picture.DecodePixelWidth = 120;
                picture.EndInit();
                _images.Children.Add(new Image { Source = picture, Width = 120, Margin = new Thickness(4), ToolTip = file });
                // Raised once for each accepted file, after its thumbnail is added.
                addImage?.Invoke(file);
            }
            e.Handled = true;
        }
    }
}
