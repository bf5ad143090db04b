using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace ValvobexBSWObjects
{
    /// <summary>
    /// The Quick Collection: a folder of shortcuts to images gathered from anywhere. An entry is a
    /// symbolic link named after its image with ".lnk" added.
    /// </summary>
    public class QuickCollection
    {
        private static string _folder;
        private static readonly List<QuickCollection> Instances = new List<QuickCollection>();

        public event EventHandler<EventArgs> CountChanged;

        /// <summary>Opens the collection kept in the folder.</summary>
        public QuickCollection(string folder)
        {
            _folder = folder;
            Instances.Add(this);
        }

        public int Count()
        {
            return Directory.Exists(_folder) ? Directory.GetFiles(_folder, "*.lnk").Length : 0;
        }

        /// <summary>Adds a shortcut to the file; false when it can't be made.</summary>
        public static bool AddFile(string fileName)
        {
            try
            {
                string target = Path.GetFullPath(fileName);
                string link = Path.Combine(_folder, Path.GetFileName(target) + ".lnk");
                for (int n = 2; File.Exists(link) || Directory.Exists(link); n++)
                {
                    if (GetShortcutTarget(link) == target)
                        return true;
                    link = Path.Combine(_folder, Path.GetFileNameWithoutExtension(target) + " (" + n + ")" + Path.GetExtension(target) + ".lnk");
                }
                if (symlink(Native(target), Native(link)) != 0)
                    return false;
                FireCountChanged();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Removes a shortcut of the collection.</summary>
        public static void RemoveFile(string shortcut)
        {
            if (File.Exists(shortcut))
            {
                File.Delete(shortcut);
                FireCountChanged();
            }
        }

        /// <summary>The file a shortcut points to; any other path is returned as it is.</summary>
        public static string GetShortcutTarget(string shortcut)
        {
            var buffer = new byte[4096];
            int length = readlink(Native(shortcut), buffer, buffer.Length);
            if (length <= 0)
                return shortcut;
            string target = Encoding.UTF8.GetString(buffer, 0, length);
            return Path.IsPathRooted(target) ? target : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(shortcut), target));
        }

        private static void FireCountChanged()
        {
            foreach (QuickCollection collection in Instances.ToList())
                collection.CountChanged?.Invoke(collection, EventArgs.Empty);
        }

        /// <summary>
        /// The path as the system's own calls take it: the programs build Windows paths, which
        /// Mono's file functions map (MONO_IOMAP) but the C library does not.
        /// </summary>
        private static string Native(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string linkPath);

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);
    }

    /// <summary>
    /// The images associated with the selected one (the other members of its panorama group).
    /// </summary>
    public static class AssCollection
    {
        private static readonly List<string> _files = new List<string>();

        /// <summary>Raised when the set of associated images changes.</summary>
        public static event EventHandler Changed;

        public static IList<string> Files => _files.AsReadOnly();

        public static void AddFile(string fileName)
        {
            if (!_files.Contains(fileName))
            {
                _files.Add(fileName);
                Changed?.Invoke(null, EventArgs.Empty);
            }
        }

        public static void RemoveAllFiles()
        {
            _files.Clear();
            Changed?.Invoke(null, EventArgs.Empty);
        }
    }
}

namespace ValvobexBSWObjects.Valvobex
{
    /// <summary>Holds the namespace that the programs import; no type of it is public yet.</summary>
    internal static class NamespaceHolder
    {
    }
}
