using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Win32;

namespace WizardClassLibrary
{
    /// <summary>
    /// LoadBehavior class
    /// Contains methods, functions for reseting the LoadBehavior configuration on startup
    /// </summary>
    public class LoadBehavior
    {
        /// <summary>
        /// Store the tunell key path in the registry.
        /// </summary>
        private const string TunellKey = "SOFTWARE\\VALVOBEX Systems\\VALVOBEX Word Reporting\\NoGUIDeleter";

        /// <summary>
        /// Store the VALVOBEX Reporter key path in the registry.
        /// </summary>
        private const string ReporterRegKey = "SOFTWARE\\VALVOBEX Systems\\VALVOBEX Reporter";

        /// <summary>
        /// Word template extensions.
        /// </summary>
        private const string _templateExtensions = "*.dotx;*.dotm;";

        /// <summary>
        /// Prefix of temporary files to skip.
        /// </summary>
        private const string _tildeCharacter = "~";

        /// <summary>
        /// Constructor
        /// </summary>
        private LoadBehavior()
        {
        }

        /// <summary>
        /// Resets the 'LoadBehavior' setting.
        /// </summary>
        public static void ResetLoadBehavior()
        {
            try
            {
                RegistryKey regKey;
                // Needs write access to the machine hive. Any failure, including a missing key, is
                // silently ignored.
                regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\Word\Addins\WordAddin.WordAddin", true);

                // The value 3 makes Word load the add-in at startup.
                regKey.SetValue("LoadBehavior", 3);
                regKey.Close();
            }
            catch
            {
                // ignore exept
            }
        }

        /// <summary>
        /// Enables all addins
        /// </summary>
        public static void EnableAddins()
        {
            try
            {
                // A null key means nothing has been disabled, so there is nothing to clear.
                RegistryKey RegKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\11.0\Word\Resiliency\DisabledItems", true);

                if (RegKey != null)
                {
                    string[] valueNames;
                    valueNames = RegKey.GetValueNames();

                    //we need to convert from char array to string... Word thinks everything is unicode
                    UnicodeEncoding uni = new UnicodeEncoding();

                    //this is how far we need to jump into the buffer
                    int startpos = 12;

                    foreach (string s in valueNames)
                    {
                        byte[] buffer;
                        // Each value is a binary blob. Its first 12 bytes are skipped and the rest
                        // is read as a UTF-16 path.
                        buffer = (byte[])RegKey.GetValue(s);

                        // Handled per value, so one malformed or too-short entry does not stop the
                        // others from being checked.
                        try
                        {
                            string path = uni.GetString(buffer, startpos, (buffer.GetLength(0) - startpos));
                            path = path.ToLower();

                            // The match ignores case, because the path was lower-cased first.
                            if (path.Contains("wordaddin.dll"))
                            {
                                // Deleting is allowed inside the loop because valueNames is a copy
                                // taken before the loop.
                                RegKey.DeleteValue(s);
                            }
                        }
                        catch
                        {
                            //nothing to do here
                        }
                    }

                    RegKey.Close();
                }
            }
            catch
            {
                //nothing to do here
            }
        }

        /// <summary>
        /// Deletes all Neevia Printers
        /// </summary>
        public static void DeleteNeeviaPrinters()
        {
            // Get the filename to execute from Registry
            string filename = string.Empty;

            // If the key or the Path value is missing, filename is empty or null. File.Exists then
            // returns false and nothing starts.
            try
            {
                // define reg key
                RegistryKey RegKey;

                // Get handle to registry key
                RegKey = Registry.LocalMachine.OpenSubKey(TunellKey);
                // Abort if key not found
                if (RegKey != null)
                {
                    // Get filename from registry key
                    filename = (string)RegKey.GetValue("Path");
                    // Close registry key
                    RegKey.Close();
                }

                // Check if file exist
                if (File.Exists(filename) == true)
                {
                    // Execute guideleter
                    Process.Start(filename);
                }
            }
            catch
            {
                //nothing to do here
            }
        }

        /// <summary>
        /// Initializes the Word templates and sample images, if needed.
        /// </summary>
        public static void InitializeWordTemplatesAndSampleImages()
        {
            // Despite its name, this holds the stored build version, not a directory.
            string installDir = string.Empty;
            try
            {
                // define reg key
                RegistryKey regKey;

                // Get handle to registry key
                regKey = Registry.CurrentUser.OpenSubKey(ReporterRegKey, true);

                // Check if key was found
                if (regKey == null)
                {
                    // Create registry key first
                    Registry.CurrentUser.CreateSubKey(ReporterRegKey);                    
                    
                    // Now open it
                    regKey = Registry.CurrentUser.OpenSubKey(ReporterRegKey, true);
                }

                // Get stored build version from registry key
                installDir = (string)regKey.GetValue("BuildVersion");
                if (installDir == null)
                {
                    CopyWordTemplates();
                    CopySampleImages();

                    installDir = GetBuildVersionFromAssembly();
                    regKey.SetValue("BuildVersion", installDir, RegistryValueKind.String);
                }
                else if (installDir != GetBuildVersionFromAssembly())
                {
                    // When the stored version differs, the files are copied again but the stored
                    // value is left as it is.
                    CopyWordTemplates();
                    CopySampleImages();
                }
                          
                // Close registry key
                regKey.Close();
            }
            catch (Exception)
            {
                // Should not happen, but still...
            }
        }

        /// <summary>
        /// Copies the sample images.
        /// </summary>
        private static void CopySampleImages()
        {
            // Any exception from the copies below ends up in the caller's catch, so later steps
            // are skipped.
            string installDir = GetInstallDir();

            // ===> Sample Images
            // Check if all Sampel Images is present in correct folder
            string sourcePath = installDir + "Sample Images";
            string destinationPath = Environment.ExpandEnvironmentVariables("%USERPROFILE%");
                    destinationPath += "\\Pictures\\VALVOBEX Systems"; 

            // Now create all of the directories           
            if (!Directory.Exists(destinationPath))
            {
                Directory.CreateDirectory(destinationPath);
            }

            foreach (string dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
            {
                // Mirrors the source tree under the destination by swapping the source prefix in
                // each path.
                string newDirPath = dirPath.Replace(sourcePath, destinationPath);
                if (!Directory.Exists(newDirPath))
                {
                    Directory.CreateDirectory(newDirPath);
                }
            }

            // Copy all the files
            foreach (string sample in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
            {
                string newSample = sample.Replace(sourcePath, destinationPath);
                // Existing files are never overwritten, so files the user has changed are kept.
                if (!File.Exists(newSample))
                {
                    File.Copy(sample, newSample);
                }
            }
        }

        /// <summary>
        /// Gets the install dir.
        /// </summary>
        /// <returns>System.String.</returns>
        private static string GetInstallDir()
        {
            string installDir = string.Empty;

            // Get handle to registry key
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(ReporterRegKey);

            // Check if key was found
            if (regKey != null)
            {
                // Get install path from registry key
                installDir = (string)regKey.GetValue("InstallDir");

                // Close registry key
                regKey.Close();
            }

            // Empty when the key is missing, which makes the source paths relative to the current
            // directory.
            return installDir;
        }

        /// <summary>
        /// Copies the word templates.
        /// </summary>
        private static void CopyWordTemplates()
        {
            string installDir = GetInstallDir();

            // Now check if Word templates are present in correct folder
            string templatesSourcePath = installDir + "Templates";
            string templatesDestinationPath = Environment.ExpandEnvironmentVariables("%APPDATA%");
                templatesDestinationPath += "\\Microsoft\\Templates\\IR";

            // Copy all the files, if no one exist
            List<string> templateFiles = GetTemplateFiles(templatesSourcePath);
            if (templateFiles != null && templateFiles.Count > 0)
            {
                if (!Directory.Exists(templatesDestinationPath))
                {
                    Directory.CreateDirectory(templatesDestinationPath);
                }

                // Files are copied flat into the destination folder, and existing templates are
                // left untouched.
                templateFiles.ForEach(template =>
                {
                    var newTemplate = Path.Combine(templatesDestinationPath, Path.GetFileName(template));
                    if (!File.Exists(newTemplate))
                    {
                        File.Copy(template, newTemplate);
                    }
                });
            }
        }

        /// <summary>
        /// Gets the build version from the assembly.
        /// </summary>
        /// <returns>The build version of the assembly.</returns>
        private static string GetBuildVersionFromAssembly()
        {
            // Uses the entry assembly, so the result depends on which executable loaded this
            // library.
            return Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Get all word template fils from the template folder.
        /// </summary>
        /// <param name="templateFolder">The template folder</param>
        /// <returns>List of all word template files</returns>
        private static List<string> GetTemplateFiles(string templateFolder)
        {
            // Null, not an empty list, when the folder is missing, holds no templates or throws;
            // callers check for both.
            List<string> result = null;
            try
            {
                if (!string.IsNullOrEmpty(templateFolder) && Directory.Exists(templateFolder))
                {
                    // Need own collection to prevent duplicated entries
                    List<string> templateFiles = new List<string>();

                    // Get all word templates (.dotx and .dotm)
                    foreach (var extension in _templateExtensions.Split(';'))
                    {
                        // Get the total template files
                        string[] files = Directory.GetFiles(templateFolder, extension);

                        // Add all template that don't start with "~"
                        foreach (string file in files)
                        {
                            string fileName = Path.GetFileName(file);
                            // Files whose names start with "~" are skipped. The Contains check
                            // stops the same file from being added twice across the extension
                            // patterns.
                            if (!fileName.StartsWith(_tildeCharacter) && !templateFiles.Contains(file))
                            {
                                templateFiles.Add(file);
                            }
                        }
                    }

                    // Do we have any?
                    if (templateFiles.Count > 0)
                    {
                        // Sort them
                        result = templateFiles.OrderBy(k => k).ToList();
                    }
                }
            }
            catch
            {
            }

            return result;
        }
    }
}
