using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WizardClassLibrary
{
    /// <summary>
    /// The index of the template cache: for each template, its info file (the analysis) and its
    /// preview file. TemplateFiles keeps it as dotdic.xml in the cache folder.
    /// </summary>
    [Serializable]
    public class TemplateDictionary
    {
        [Serializable]
        public class Entry
        {
            public string TemplateFile { get; set; }
            public string InfoFile { get; set; }
            public string PreviewFile { get; set; }
        }

        public List<Entry> Entries { get; set; } = new List<Entry>();

        private Entry Find(string templateFile) =>
            Entries.FirstOrDefault(e => string.Compare(e.TemplateFile, templateFile, StringComparison.OrdinalIgnoreCase) == 0);

        private Entry FindOrAdd(string templateFile)
        {
            Entry entry = Find(templateFile);
            if (entry == null)
            {
                entry = new Entry { TemplateFile = templateFile };
                Entries.Add(entry);
            }
            return entry;
        }

        /// <summary>The template's info file, or null.</summary>
        public string GetInfoFile(string templateFile) => Find(templateFile)?.InfoFile;

        /// <summary>The template's preview file, or null.</summary>
        public string GetPreviewFile(string templateFile) => Find(templateFile)?.PreviewFile;

        public void AddInfoFile(string infoFile, string templateFile) => FindOrAdd(templateFile).InfoFile = infoFile;

        public void AddPreviewFile(string previewFile, string templateFile) => FindOrAdd(templateFile).PreviewFile = previewFile;

        /// <summary>Forgets the templates that no longer exist.</summary>
        public void RemoveDeleted()
        {
            Entries.RemoveAll(e => !File.Exists(e.TemplateFile));
        }

        /// <summary>
        /// Moves every path to another user's profile: the user name, the third part of a path such
        /// as C:\Users\name\..., is replaced. A path too short for that is kept.
        /// </summary>
        public void PatchDictionary(string username)
        {
            foreach (Entry entry in Entries)
            {
                entry.TemplateFile = PatchPath(entry.TemplateFile, username);
                entry.InfoFile = PatchPath(entry.InfoFile, username);
                entry.PreviewFile = PatchPath(entry.PreviewFile, username);
            }
        }

        private static string PatchPath(string path, string username)
        {
            string[] dirs = path == null ? new string[0] : path.Split(Path.DirectorySeparatorChar);
            return dirs.Length > 3 ? path.Replace(dirs[2], username) : path;
        }
    }
}
