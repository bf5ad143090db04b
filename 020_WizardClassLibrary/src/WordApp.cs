/*
 * Holds one process-wide Word automation instance in static fields and reaches the companion COM
 * add-in through it. StartApp either attaches to a running Word through the running object table
 * or launches one; on its non-recycling path it records the launched winword process id so
 * KillWordApp and CloseWordApp can end it. FindWordAddin starts Word if needed, finds the add-in
 * among Word's COM add-ins and fetches its active object. CreateReport, AnalyzeTemplate and
 * CreateTemplatePreview forward their work to that object and report through wordAddinFound
 * whether the first lookup reached it. When it did not, CreateReport and CreateTemplatePreview
 * kill Word, register the add-in DLL with regsvr32 and retry once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;
using System.IO;
using NSpring.Logging;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;

// Public class for the WordApp

namespace WizardClassLibrary
{
    public class WordApp
    {
        /// <summary>
        /// Used twice: to match a COMAddIn's ProgId and to fetch the add-in object from the running
        /// object table.
        /// </summary>
        private const string ProgIDWordAddin = "WordAddin.WordAddin";
        /// <summary>
        /// Shared by every caller in the process; null means no Word instance is held.
        /// </summary>
        private static Word.Application m_wordApp = null;
        /// <summary>
        /// Snapshot of winword process ids taken just before StartApp creates Word, used to spot
        /// the new process.
        /// </summary>
        private static List<int> m_pids = new List<int>();
        /// <summary>
        /// Id of the winword process StartApp launched; 0 means none is owned, so teardown uses
        /// Quit instead of killing.
        /// </summary>
        private static int m_ourPid = 0;

        // Hide constructor
        private WordApp()
        {
        }


        // ------------------------------------------
        // Start, stop and so on for the word process
        // ------------------------------------------
        public static void CloseWordApp()
        {
            try
            {
                // Do not close word if it is also used for Word Reporting
                if (RecycleWord())
                {
                    return;
                }
                // Killing the owned process comes first and clears m_wordApp, so Quit below runs
                // only when no process id was known. Quit passes false, so nothing is saved.
                if (m_ourPid > 0)
                {
                    Process p = Process.GetProcessById(m_ourPid);
                    p.Kill();
                    m_ourPid = 0;
                    m_wordApp = null;
                }
                if (m_wordApp != null)
                {
                    object missing = System.Reflection.Missing.Value;
                    object saveChanges = false;
                    m_wordApp.Quit(ref saveChanges, ref missing, ref missing);
                    m_wordApp = null;
                }
            }
            catch
            {
            }
        }

        public static void KillWordApp()
        {
            // Does the same teardown as CloseWordApp but without the RecycleWord check, so it ends
            // Word even when recycling is on. CreateReport and CreateTemplatePreview call it
            // before re-registering the add-in.
            try
            {
                if (m_ourPid > 0)
                {
                    Process p = Process.GetProcessById(m_ourPid);
                    p.Kill();
                    m_ourPid = 0;
                    m_wordApp = null;
                }
                if (m_wordApp != null)
                {
                    object missing = System.Reflection.Missing.Value;
                    object saveChanges = false;
                    m_wordApp.Quit(ref saveChanges, ref missing, ref missing);
                    m_wordApp = null;
                }
            }
            catch
            {
            }
        }

        public static Word.Application GetWordApp()
        {
            // Starts Word or reattaches to it first, so the returned instance may differ from the
            // one held before the call; returns null if Word could not be started.
            StartApp();
            return m_wordApp;
        }

        public static string GetUserTemplatesPath()
        {
            try
            {
                // Does not start Word; an empty string means either no instance is held or the COM
                // call failed.
                if (m_wordApp != null)
                {
                    return m_wordApp.Options.get_DefaultFilePath(Word.WdDefaultFilePath.wdUserTemplatesPath);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        public static bool StartApp()
        {
            // When RecycleWord is true, the process-id tracking below is bypassed and a running
            // Word is reused if one is found.
            if (RecycleWord())
            {
                return StartAppRecycle();
            }

            // Word started?
            if (m_wordApp != null)
            {
                try
                {
                    // Reading Version is a cheap probe of the COM proxy; if Word has exited, it
                    // throws and a new instance is started below.
                    string Path = m_wordApp.Version;
                    return true;
                }
                catch
                {
                }

            }
            try
            {
                m_pids.Clear();
                Process[] processlist = Process.GetProcessesByName("winword");
                foreach (Process process in processlist)
                {
                    m_pids.Add(process.Id);
                }
                m_wordApp = new Word.ApplicationClass();
                // Any winword id not in the earlier snapshot is taken as ours. For example, before
                // {100, 200} and after {100, 200, 300} gives m_ourPid 300; with several new ids,
                // the last one listed wins.
                processlist = Process.GetProcessesByName("winword");
                foreach (Process process in processlist)
                {
                    if (!m_pids.Contains(process.Id))
                    {
                        m_ourPid = process.Id;
                    }
                }

            }
            catch
            {
            }

            if (m_wordApp == null)
            {
                return false;
            }
            return true;
        }

        private static bool StartAppRecycle()
        {
            // Clears the cached instance first, so every call reattaches from scratch: up to 10
            // GetActiveObject attempts 100 ms apart, about one second, before a new Word is
            // created.
            m_wordApp = null;
            // first try to find running instance
            for (int i = 0; i < 10; ++i)
            {
                // Maybe it is running
                try
                {
                    m_wordApp = System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application") as Word.Application;
                    if (m_wordApp != null)
                    {
                        break;
                    }
                }
                catch
                {
                }
                System.Threading.Thread.Sleep(100);
            }

            if (m_wordApp != null)
            {
                return true;
            }

            // Start Word
            try
            {
                if (m_wordApp == null)
                {
                    // A Word created here does not set m_ourPid, so teardown for it relies on
                    // Quit.
                    m_wordApp = new Word.ApplicationClass();
                }
            }
            catch
            {
            }

            if (m_wordApp == null)
            {
                return false;
            }
            return true;
        }

        public static void ShowApp()
        {
            if (m_wordApp != null)
            {
                try
                {
                    // Failures are traced and rethrown here, whereas HideApp ignores them.
                    m_wordApp.Visible = true;
                }
                catch (Exception ex)
                {
                    Trace(ex);
                    throw;
                }
            }
        }

        public static void HideApp()
        {
            if (m_wordApp != null)
            {
                try
                {
                    m_wordApp.Visible = false;
                }
                catch
                {
                }
            }
        }


        // -----------------------
        // Addin handling 
        // -----------------------

        public static void CheckAndRegisterWordAddin(string dllPath)
        {
            try
            {
                // regsvr32 /s registers the COM DLL silently. Quoting the path keeps spaces in the
                // install folder intact, and the call blocks until regsvr32 exits.
                string arg = "/s \"" + dllPath + "\"";

                Process p = new Process();
                p.StartInfo.FileName = @"regsvr32.exe";
                p.StartInfo.Arguments = arg;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();

                p.WaitForExit();

                p.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Used when the reporting tool (not wizard) creates a report from a filled out template.
        // wordAddinFound is used so that caller knows that he needs to delete cached files. 
        public static bool CreateReport(string reportFile, out bool wordAddinFound, Log log)
        {
            bool succeeded = false;

            // FindWordAddin may start Word and can wait about ten seconds for the add-in object.
            WordAddin.IWordAddin wordAddin = FindWordAddin(log);
            wordAddinFound = (wordAddin != null);

            if (wordAddinFound)
            {
                try
                {
                    wordAddin.CreateReport(reportFile);
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    if (log != null)
                        log.LogEvent(Level.Exception, "CreateReport " + ex.Message);
                }

            }
            // We didn't find the WordAddIn. Try one more time with full installation.
            // This happens when using app from Visual Studio for example.
            else if (!wordAddinFound)
            {
                // Do one start followd by restart
                KillWordApp();
                // Start again to add addin.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\VALVOBEX Systems\\VALVOBEX Word Reporting\\");
                // The DLL is expected at bin\WordAddin_O2k7.dll beneath the InstallDir value in
                // HKLM, so that value must end with a separator.
                Object o = regKey.GetValue("InstallDir");
                string installDir = o.ToString();

                string dllPath = installDir + "bin\\WordAddin_O2k7.dll";
                CheckAndRegisterWordAddin(dllPath);
                // From here wordAddinFound holds StartApp's result, whether Word is running, and
                // the second FindWordAddin does not update it.
                wordAddinFound = StartApp();
                wordAddin = FindWordAddin(log);
                // If the add-in is still not found after registering, no report is created.
                if (wordAddin != null)
                {
                    wordAddin.CreateReport(reportFile);
                    succeeded = true;
                }
            }
            return succeeded;
        }

        // Analyze uses preview methods but with the dotx file. The resulting file is saved as xml
        public static bool AnalyzeTemplate(string templateFile, string infoFile, out bool wordAddinFound, Log log)
        {
            bool succeeded = false;
            // There is no re-registration retry here: if the add-in is not reached, the method
            // logs and returns false.
            WordAddin.IWordAddin wordAddin = FindWordAddin(log);
            wordAddinFound = (wordAddin != null);
            if (wordAddinFound)
            {
                try
                {
                    // The add-in writes the analysis XML to infoFile, which TemplateFiles then
                    // deserializes as a TemplateFile.
                    wordAddin.AnalyzeTemplate(templateFile, infoFile);
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    if (log != null)
                        log.LogEvent(Level.Exception, "AnalyzeTemplate " + ex.Message);
                }
            }
            else if (log != null)
            {
                log.LogEvent(Level.Info, "AnalyzeTemplate " + templateFile + " WordAddin not found");
            }
            return succeeded;
        }

        // Preview uses preview methods but with the dotx file. The resulting file is saved in ppEP_TIFF format
        public static bool CreateTemplatePreview(string templateFile, string previewFile, out bool wordAddinFound, Log log)
        {
            bool succeeded = false;
            WordAddin.IWordAddin wordAddin = FindWordAddin(log);
            wordAddinFound = (wordAddin != null);
            if (!wordAddinFound)
            {
                // Do one start followd by restart
                KillWordApp();
                // Start again to add addin.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\VALVOBEX Systems\\VALVOBEX Word Reporting\\");
                // Reads the WordAddInPath value, not InstallDir as CreateReport does, and appends
                // bin\WordAddin_O2k7.dll.
                Object o = regKey.GetValue("WordAddInPath");
                string installDir = o.ToString();

                string dllPath = installDir + "bin\\WordAddin_O2k7.dll";
                CheckAndRegisterWordAddin(dllPath);
                wordAddinFound = StartApp();
                wordAddin = FindWordAddin(log);
                try
                {
                    // If the second lookup also returns null, this call throws and the catch logs
                    // it, so succeeded stays false; here wordAddinFound is StartApp's result.
                    wordAddin.CreatePreview(templateFile, previewFile);
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    if (log != null)
                        log.LogEvent(Level.Exception, "CreatePreview " + ex.Message);
                }
            }
            else if (wordAddinFound)
            {
                try
                {
                    wordAddin.CreatePreview(templateFile, previewFile);
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    if (log != null)
                        log.LogEvent(Level.Exception, "CreatePreview " + ex.Message);
                }
            }
            else if (log != null)
            {
                log.LogEvent(Level.Info, "CreatePreview " + templateFile + " WordAddin not found");
            }
            return succeeded;
        }

        // Find out which application is running (and has our addin) 
        public static WordAddin.IWordAddin FindWordAddin(Log log)
        {
            WordAddin.IWordAddin addIn = null;
            // GetWordApp already calls StartApp, so the extra StartApp and the second GetWordApp
            // below try to start Word up to twice more before giving up.
            Word.Application wordApp = GetWordApp();
            if (wordApp == null)
            {
                // start
                StartApp();
            }

            // Word started?
            wordApp = GetWordApp();
            if (wordApp == null)
            {
                if (log != null)
                    log.LogEvent(Level.Info, "FindWordAddin Cannot start Word");
                return addIn;
            }

            try
            {
                // Looks among Word's COM add-ins for the one registered under ProgIDWordAddin. A
                // matching ProgId is not enough; the object must also be found in the running
                // object table.
                foreach (Office.COMAddIn addin in wordApp.COMAddIns)
                {
                    try
                    {
                        object tempAddIn = null;
                        if (addin.ProgId == ProgIDWordAddin)
                        {
                            // Makes up to 10 attempts one second apart, so a matching add-in whose
                            // active object never appears costs about ten seconds. A null
                            // tempAddIn then casts to null and the scan continues.
                            for (int i = 0; i < 10; ++i)
                            {
                                try
                                {
                                    // Try recycle
                                    tempAddIn = System.Runtime.InteropServices.Marshal.GetActiveObject(ProgIDWordAddin);
                                    break;
                                }
                                catch
                                {
                                }
                                System.Threading.Thread.Sleep(1000);
                            }
                            {
                                // An object that does not implement IWordAddin makes this cast
                                // throw; the inner catch logs it and the scan moves to the next
                                // add-in.
                                addIn = (WordAddin.IWordAddin)tempAddIn;
                                if (addIn != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace(ex);
                        if (log != null)
                            log.LogEvent(Level.Exception, "FindWordAddin " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace(ex);
                if (log != null)
                    log.LogEvent(Level.Exception, "FindWordAddin " + ex.Message);
            }

            return addIn;
        }

        /// <summary>
        /// Callers branch on this result: true means attach to a shared Word and leave it running
        /// on close, false means start and own a private instance.
        /// </summary>
        private static bool RecycleWord()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\VALVOBEX Systems\\VALVOBEX Reporter\\WizardClassLibrary");
                string value = (string)key.GetValue("RecycleWord");
                String.Compare(value, "1");
            }
            catch
            {
            }
            return true;
        }

        private static void Trace(Exception ex)
        {
            try
            {
                // Writes the message and stack trace to the Trace listeners, ignoring any failure.
                System.Diagnostics.Trace.WriteLine(string.Format("{0} {1}", ex.Message, ex.StackTrace));
            }
            catch { }
        }


    }
}
