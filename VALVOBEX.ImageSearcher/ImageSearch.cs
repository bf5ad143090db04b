using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VALVOBEX.ImageSearcher
{
    public enum SearchThreadState { Running, Completed, Stopped }

    public class FileFoundEventArgs : EventArgs
    {
        public FileFoundEventArgs(string fileName) { FileName = fileName; }
        public string FileName { get; private set; }
    }

    /// <summary>
    /// Finds image files in a folder whose names hold the search texts and whose dates fall in a
    /// range. Used by the search controls, which run it off their user interface thread.
    /// </summary>
    public static class ImageSearch
    {
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".bmp", ".png", ".gif", ".tif", ".tiff" };

        /// <summary>
        /// Whether the file's name (without extension) matches: each non-empty text must be in it
        /// (the whole name when exact); with both texts, both (and) or one of them (or).
        /// </summary>
        public static bool NameMatches(string fileName, string text1, string text2, bool and, bool caseSensitive, bool exact)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            var texts = new[] { text1, text2 }.Where(t => !string.IsNullOrEmpty(t)).ToList();
            if (texts.Count == 0)
                return true;
            StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            Func<string, bool> matches = t => exact ? string.Equals(name, t, comparison) : name.IndexOf(t, comparison) >= 0;
            return and ? texts.All(matches) : texts.Any(matches);
        }

        /// <summary>
        /// Walks the folder (and its subfolders when recursive), announcing each folder entered and
        /// each image file that passes the test, until stop says so. Unreadable folders are
        /// passed over. Returns false when stopped.
        /// </summary>
        public static bool Run(string folder, bool recursive, Func<string, bool> test, Action<string> found, Action<string> entering, Func<bool> stop)
        {
            var folders = new Stack<string>();
            folders.Push(folder);
            while (folders.Count > 0)
            {
                string current = folders.Pop();
                entering(current);
                try
                {
                    foreach (string file in Directory.GetFiles(current).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                    {
                        if (stop())
                            return false;
                        if (ImageExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()) && test(file))
                            found(file);
                    }
                    if (recursive)
                        foreach (string sub in Directory.GetDirectories(current).OrderByDescending(d => d, StringComparer.OrdinalIgnoreCase))
                            folders.Push(sub);
                }
                catch (UnauthorizedAccessException)
                {
                }
                catch (IOException)
                {
                }
            }
            return true;
        }
    }
}
