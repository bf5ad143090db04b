/*
 * Builds template descriptions and writes them into the wizard's template cache under the user's
 * application data folder. Template turns per-page counts into pages holding that many IR objects
 * followed by that many photo objects. Add serializes one description to its own XML file under a
 * random name, then records it in dotdic.xml, reading any existing dictionary first so earlier
 * entries are kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using WizardClassLibrary;

namespace Reporting.Tests
{
    /// <summary>Templates as the Word add-in describes them, put in the wizards' template cache.</summary>
    static class TemplateCache
    {
        public static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VALVOBEX Systems", "VALVOBEX Reporter", "Wizard");

        public static TemplateFile Template(string fileName, params int[][] pages)
        {
            var template = new TemplateFile { FileName = fileName };
            for (int p = 0; p < pages.Length; p++)
            {
                var page = new TemplatePage { PageNo = p + 1 };
                // Each pages entry is a pair: element 0 is the IR count and element 1 the photo
                // count, so {2, 1} gives IR, IR, Photo. An array shorter than two throws, and page
                // numbers start at 1.
                page.TemplatePageObjects.AddRange(Enumerable.Repeat(TemplatePageObject.TemplatePageObjectType.IR, pages[p][0])
                    .Concat(Enumerable.Repeat(TemplatePageObject.TemplatePageObjectType.Photo, pages[p][1]))
                    .Select(t => new TemplatePageObject { ObjectType = t }));
                template.TemplatePages.Add(page);
            }
            return template;
        }

        /// <summary>A template with its analysis in the cache, as the Word add-in leaves it.</summary>
        public static string Add(TemplateFile info)
        {
            Directory.CreateDirectory(Folder);
            string infoFile = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".xml");
            using (var file = File.Create(infoFile))
                new XmlSerializer(typeof(TemplateFile)).Serialize(file, info);
            var dictionary = new TemplateDictionary();
            string dicFile = Path.Combine(Folder, "dotdic.xml");
            if (File.Exists(dicFile))
                using (var file = File.OpenRead(dicFile))
                    dictionary = (TemplateDictionary)new XmlSerializer(typeof(TemplateDictionary)).Deserialize(file);
            // Maps the template's own file name to the new info file, then rewrites the whole
            // dictionary file.
            dictionary.AddInfoFile(infoFile, info.FileName);
            using (var file = File.Create(dicFile))
                new XmlSerializer(typeof(TemplateDictionary)).Serialize(file, dictionary);
            return infoFile;
        }
    }
}
