/*
 * Caches what Word reports about each template in a per-user folder under roaming application
 * data: an XML-serialized TemplateFile and a multi-page TIFF preview, tied to their templates by a
 * TemplateDictionary saved as dotdic.xml. The constructor builds the serializers and loads that
 * mapping. GetTemplateInfo and GetTemplatePreview compare each cached file's last write time with
 * the template's; when the file is missing or older they call WordApp to regenerate it and rewrite
 * dotdic.xml. Each preview frame becomes a fixed-size thumbnail. PatchDictionary rewrites stored
 * paths for another user name, and a registry subkey records that this was done.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using NSpring.Logging;

namespace WizardClassLibrary
{
    public class TemplateFiles
    {
        // Size of generated thumbnails
        const int ThumbnailWidth = 130;
        /// <summary>
        /// GetThumbnailImage scales each page to exactly these dimensions, so a page with a
        /// different aspect ratio is stretched.
        /// </summary>
        const int ThumbnailHeight = 184;

        // XML serializer for templatefiles and dictionary.
        private static XmlSerializer xmlSerializer;
        /// <summary>
        /// These are static but assigned in every constructor, so the private read and write
        /// helpers depend on an instance having been constructed.
        /// </summary>
        private static XmlSerializer dicSerializer;

        /// <summary>
        /// This mapping is replaced only when ReadDicFile deserializes dotdic.xml; if that file is
        /// missing or unreadable, this empty mapping stays.
        /// </summary>
        TemplateDictionary m_templateDictionary = new TemplateDictionary();
        
        // Wihout parameters 
        public TemplateFiles()
        {
            xmlSerializer = new XmlSerializer(typeof(TemplateFile));
            dicSerializer = new XmlSerializer(typeof(TemplateDictionary));

            // Read the dictionary
            ReadDicFile();
        }

        /// <summary>
        /// Patches and saves the dictionary, then uses FixTemplatePath to rewrite FileName inside
        /// every other *.xml info file in the data folder. Any exception, including a failed
        /// dictionary write, silently ends the remaining work.
        /// </summary>
        public void PatchDictionary(string username)
        {
            try
            {
                m_templateDictionary.PatchDictionary(username);
                WriteDicFile();

                string ourInfoFile = GetDictionaryFilename();
                DirectoryInfo temp = new DirectoryInfo(Path.GetDirectoryName(ourInfoFile));
                FileInfo[] infoFiles = temp.GetFiles("*.xml");
                foreach (FileInfo infoFile in infoFiles)
                {
                    // Skips dotdic.xml itself, matched case-insensitively by full path, because it
                    // is not a TemplateFile.
                    if (String.Compare(ourInfoFile, infoFile.FullName, true) != 0)
                    {
                        TemplateFile ourInfo = ReadTemplateInfoFile(infoFile.FullName);
                        string oldFilename = ourInfo.FileName;
                        ourInfo.FileName = FixTemplatePath(oldFilename, username);
                        WriteTemplateInfoFile(ourInfo, infoFile.FullName);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks the patch with an empty PreviewPatch subkey under the HKCU Settings key. If
        /// Settings does not exist, OpenSubKey yields null, the exception is swallowed and nothing
        /// is recorded.
        /// </summary>
        public static void MarkCacheAsPatched()
        {
            try
            {
                RegistryKey regPatch = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Settings", true);
                regPatch.CreateSubKey("PreviewPatch");
                regPatch.Close();
            }
            catch
            {
            }

        }

        /// <summary>
        /// True only when the PreviewPatch subkey exists; a missing key or any registry error
        /// counts as not patched.
        /// </summary>
        public static bool IsCachePatched()
        {
            bool ret = true;
            try
            {
                RegistryKey regPatch = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Settings\PreviewPatch");
                if (regPatch == null)
                {
                    ret = false;
                }
                else
                {
                    regPatch.Close();
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Applies the same freshness test as GetTemplateInfo without purging the dictionary or
        /// starting Word: true only when a mapped info file exists and the template is not newer
        /// than it.
        /// </summary>
        public bool IsTemplateInfoOK(string templateFilename)
        {
            // Look if it is in the dictionary
            string templateInfoFile = m_templateDictionary.GetInfoFile(templateFilename);

            bool found = true;
            if ((templateInfoFile != null) && File.Exists(templateInfoFile))
            {
                // Look if template has been changed
                FileInfo templateInfoFileInfo = new FileInfo(templateInfoFile);
                FileInfo templateFileInfo = new FileInfo(templateFilename);

                // A template saved at 10:05 against an info file written at 10:00 is stale; equal
                // times count as current.
                if (templateFileInfo.LastWriteTime > templateInfoFileInfo.LastWriteTime)
                {
                    found = false;
                }
            }
            else
            {
                found = false;
            }

            return found;
        }

        /// <summary>
        /// Reloads dotdic.xml. If the file cannot be read, the current mapping survives, because
        /// ReadDicFile assigns only after deserialization succeeds.
        /// </summary>
        public void RealoadDic()
        {
            ReadDicFile();
        }

        // Public methods 
        // NSpring log used!
        // returns null if TemplateFile cannot be resolved
        public TemplateFile GetTemplateInfo(string templateFilename, out bool wordAddinFound, Log log)
        {
            // Runs on every call, and WriteDicFile rethrows, so a failed save reaches the caller
            // before any lookup happens.
            m_templateDictionary.RemoveDeleted();
            WriteDicFile();

            wordAddinFound = true; // assume it is found

            TemplateFile infoFromFile = null;
            // Look if it is in the dictionary
            string templateInfoFile = m_templateDictionary.GetInfoFile(templateFilename);
            bool updateFile = false;
            if ((templateInfoFile != null) && File.Exists(templateInfoFile))
            {
                // Look if template has been changed
                FileInfo templateInfoFileInfo = new FileInfo(templateInfoFile);
                FileInfo templateFileInfo = new FileInfo(templateFilename);

                // A stale entry keeps its path, so the add-in overwrites the same info file.
                if (templateFileInfo.LastWriteTime > templateInfoFileInfo.LastWriteTime)
                {
                    updateFile = true;
                }
                else
                {
                    infoFromFile = ReadTemplateInfoFile(templateInfoFile);
                }
            }
            else
            {
                // No usable entry: a new GUID-named .xml path is generated for the add-in to
                // write.
                templateInfoFile = GetUniqueFilename(".xml");
                updateFile = true;
            }

            if (updateFile)
            {
                // Need to create new templatefile file
                infoFromFile = new TemplateFile();
                infoFromFile.FileName = templateFilename;

                // Call word (via the Word addin) 
                if (WordApp.AnalyzeTemplate(templateFilename, templateInfoFile, out wordAddinFound, log))
                {
                    // Add new dictionary entry
                    m_templateDictionary.AddInfoFile(templateInfoFile, templateFilename);
                    // The mapping is saved before re-reading. ReadTemplateInfoFile returns null
                    // rather than throwing on unparsable XML, so a successful analysis can still
                    // yield null.
                    WriteDicFile();

                    // Read info from file instead of returning temp one
                    infoFromFile = ReadTemplateInfoFile(templateInfoFile);
                }
                else
                {
                    // No dictionary entry is added on failure, so the next call retries the
                    // analysis.
                    return null;
                }
            }

            return infoFromFile;
        }

        // cached pics must be removed from caller
        // NSpring log used!
        // returns null if image cannot be resolved
        public Image[] GetTemplatePreview(string templateFilename, out bool wordAddinFound, Log log)
        {
            wordAddinFound = true; // assume it is found

            // Look if it is in the dictionary
            string previewFile = m_templateDictionary.GetPreviewFile((templateFilename));
            bool updateFile = false;
            if ((previewFile != null) && (File.Exists(previewFile)))
            {
                // Look if template has been changed
                FileInfo previewFileInfo = new FileInfo(previewFile);
                FileInfo templateFileInfo = new FileInfo(templateFilename);

                if (templateFileInfo.LastWriteTime > previewFileInfo.LastWriteTime)
                {
                    updateFile = true;
                }
            }
            else
            {
                previewFile = GetUniqueFilename(".tif");
                updateFile = true;
            }

            if (updateFile)
            {
                // Call word (via the Word addin) 
                if (! WordApp.CreateTemplatePreview(templateFilename, previewFile, out wordAddinFound, log))
                {
                    return null;
                }

                // Add new dictionary entry
                m_templateDictionary.AddPreviewFile(previewFile, templateFilename);
                WriteDicFile();
            }

            // After regeneration the file may still be absent; returning null avoids the exception
            // Image.FromFile would throw.
            if (! File.Exists(previewFile))
            {
                return null;
            }

            // Image.FromFile keeps the file open until the image is disposed. The using block
            // releases it so a later regeneration can overwrite the .tif, while each thumbnail is
            // a separate image that outlives it.
            using (Image image = Image.FromFile(previewFile))
            {
                // A TIFF with three frames yields three 130x184 thumbnails at indexes 0 to 2.
                int numberOfThumbnails = NumberOfThumbnails(image);

                Image[] previews = new Image[numberOfThumbnails];
                for (int i = 0; i < numberOfThumbnails; ++i)
                {
                    previews[i] = GetThumbnailWithIndex(image, i, ThumbnailWidth, ThumbnailHeight);
                }
                return previews;
            }
        }


        // Private functions

        private TemplateFile ReadTemplateInfoFile(string fileName)
        {
            // Returns null when the file is missing, unreadable or not a valid TemplateFile
            // document; the stream is closed after either outcome.
            TemplateFile templateFile = null;
            FileStream file = null;
            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                templateFile = (TemplateFile)xmlSerializer.Deserialize(file);
            }
            catch
            {
            }

            if (file != null)
            {
                file.Close();
            }

            return templateFile;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file. Every error is swallowed, so callers cannot
        /// tell whether the write happened.
        /// </summary>
        private void WriteTemplateInfoFile(TemplateFile templateFile, string infoFileName)
        {
            try
            {
                FileStream file = new FileStream(infoFileName, FileMode.Create, FileAccess.Write);
                xmlSerializer.Serialize(file, templateFile);
                file.Close();
            }
            catch
            {
            }
        }

        // --------------------
        // Preview file handling
        // --------------------

        // TIF file can have several images 
        private int NumberOfThumbnails(Image image)
        {
            int numberOfThumbnails = 0;

            if (image != null)
            {
                // Counts frames along the first reported dimension; for a multi-page TIFF that is
                // the page dimension, so the count equals the page count.
                Guid[] guid = image.FrameDimensionsList;
                FrameDimension dimension = new FrameDimension(guid[0]);
                numberOfThumbnails = image.GetFrameCount(dimension);
            }

            return numberOfThumbnails;
        }

        // A little antique way to create thumbnail but it is ok.
        private Image GetThumbnailWithIndex(Image imageDoc, int index, int Width, int Height)
        {
            Image imageThumbnail = null;

            if (index >= 0)
            {
                // SelectActiveFrame changes the source image's current frame, so thumbnails from
                // one image must be made one at a time, as the loop in GetTemplatePreview does.
                Guid[] guid = imageDoc.FrameDimensionsList;
                FrameDimension dimension = new FrameDimension(guid[0]);

                //Selects the index signature	
                imageDoc.SelectActiveFrame(dimension, index);

                Image.GetThumbnailImageAbort ImageCallback =
                    new Image.GetThumbnailImageAbort(ThumbnailCallback);

                //resize the loaded tif image
                imageThumbnail = imageDoc.GetThumbnailImage(Width, Height,
                    ImageCallback, IntPtr.Zero);

                // Using Width-1 and Height-1 keeps the right and bottom edges inside the bitmap:
                // at 130x184 the lines fall on columns 0 and 129 and rows 0 and 183.
                Graphics g = Graphics.FromImage(imageThumbnail);
                // Draw thin black border
                g.DrawRectangle(Pens.Black, 0, 0, Width - 1, Height - 1);
            }

            return imageThumbnail;
        }

        /// <summary>
        /// Returning false never asks GetThumbnailImage to abort.
        /// </summary>
        private bool ThumbnailCallback()
        {
            return false;
        }

        //-----------------------
        // Dictionary info file
        //-----------------------
        private void ReadDicFile()
        {
            // On failure the previous mapping, which is empty right after construction, is kept;
            // the stream is closed if it was opened.
            FileStream file = null;
            try
            {
                file = new FileStream(GetDictionaryFilename(), FileMode.Open, FileAccess.Read);
                m_templateDictionary = (TemplateDictionary)dicSerializer.Deserialize(file);
            }
            catch
            {
            }

            if (file != null)
            {
                file.Close();
            }
        }

        /// <summary>
        /// Unlike the other file helpers, this one traces and rethrows, so GetTemplateInfo and
        /// GetTemplatePreview see the failure while PatchDictionary swallows it.
        /// </summary>
        private void WriteDicFile()
        {
            try
            {
                FileStream file = new FileStream(GetDictionaryFilename(), FileMode.Create, FileAccess.Write);
                dicSerializer.Serialize(file, m_templateDictionary);
                file.Flush();
                file.Close();
            }
            catch (Exception ex)
            {
                Trace(ex);
                throw;
            }
        }


        // -------------------
        // General functions
        // -------------------

        private string GetDictionaryFilename()
        {
            return GetTemplateDataFolder() + @"\dotdic.xml";
        }

        private string GetUniqueFilename(string extension)
        {
            // After the hyphens are removed the name is 32 hex digits, giving the data folder, a
            // backslash, 32 hex digits and the extension.
            string filename = Guid.NewGuid().ToString();
            // Remove '-' from filename since it creates error when converted to tif (Word specific)
            filename = filename.Replace("-", "");
            string completePath = GetTemplateDataFolder() + @"\" + filename + extension;
            return completePath;
        }

        private string GetTemplateDataFolder()
        {
            // The folder is created on first use, so every path built from it has an existing
            // folder.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\VALVOBEX Systems\VALVOBEX Reporter\Wizard";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Replaces every occurrence of the third segment's text anywhere in the path, not only in
        /// that segment. For example, C:\Users\olduser\a.dotx with newuser gives
        /// C:\Users\newuser\a.dotx. A path with fewer than three segments hits the index error and
        /// is returned unchanged.
        /// </summary>
        private string FixTemplatePath(string oldPath, string newUsername)
        {
            try
            {
                char dirSeparator = Path.DirectorySeparatorChar;
                string[] dirs = oldPath.Split(dirSeparator);
                // should always be: 0 "C", 1 "Users", 2 username ...
                string oldUsername = dirs[2];
                return oldPath.Replace(oldUsername, newUsername);
            }
            catch
            {
                return oldPath;
            }
        }

        /// <summary>
        /// Writes the message and stack trace to the Trace listeners, ignoring any failure.
        /// </summary>
        private void Trace(Exception ex)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0} {1}", ex.Message, ex.StackTrace));
            }
            catch { }
        }
    }
}
