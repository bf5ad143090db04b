/*
 * Saves a drop job to one fixed file in the user's roaming application-data folder and finds the
 * report creator's executable path in the registry. CreateFile writes the template on the first
 * line, the page number on the second, then one dropped file name per line, and returns the job
 * file's path. GetCreateReporterPath returns an empty string, never null, when the key or its
 * value is missing.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace VALVOBEX.RapidReport
{
    class FileCreator {
        public static string CreateFile(string[] fileNames, string template, int page) {

            // The folder is created first because StreamWriter fails when the directory does not
            // exist.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VALVOBEX Systems";

            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }

            // The name is fixed, so each drop overwrites the previous job file.
            string fileName = path + "\\rapid.dat";

            StreamWriter sw = new StreamWriter(fileName);

            // write template
            sw.WriteLine(template);

            // write page
            sw.WriteLine(page.ToString());

            // write file names
            foreach (string file in fileNames) {
                sw.WriteLine(file);
            }
            sw.Close();

            return fileName;

        }

        public static string GetCreateReporterPath() {

            string reportCreatorPath;

            RegistryKey isKey;

            // A 4-byte pointer means a 32-bit process, which reads the key directly. An 8-byte
            // pointer means a 64-bit process, which reads the Wow6432Node path.
            if (IntPtr.Size == 4) {
                isKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\RapidReportCreator");
            } else {
                if (IntPtr.Size == 8) {
                    isKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\VALVOBEX Systems\VALVOBEX Word Reporting\RapidReportCreator");
                } else {
                    isKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\RapidReportCreator");
                }
            }

            // The "as string" cast gives null when the value is not a string.
            reportCreatorPath = isKey != null ? (isKey.GetValue("Path") as string) : null;

            // Null becomes empty, so callers only need to check for an empty string.
            if (reportCreatorPath == null) {
                reportCreatorPath = String.Empty;
            }

            return reportCreatorPath;
        }

    }
    


}
