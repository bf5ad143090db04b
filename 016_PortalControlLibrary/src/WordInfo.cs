/*
 * Reports the installed Word build and version through COM automation. It first tries to attach to
 * a running instance and starts its own instance only if none is found. Each public query starts
 * or attaches, reads one property, then releases the instance only if this class created it. A
 * user's open Word session is left running.
 */
using Word = Microsoft.Office.Interop.Word;
using System;
using System.Threading;
using System.Runtime.InteropServices;
using PortalControlLibrary;

namespace PortalControlLibrary
{
    public class WordInfo
    {
        /// <summary>
        /// Shared by all callers: `wordApp` holds the current COM reference, and `ownsApp` records
        /// whether this class created that instance and so must quit it.
        /// </summary>
        private static Word.Application wordApp;
        private static bool ownsApp;
        private WordInfo()
        {
        }
        static WordInfo()
        {
        }
        public static string BuildNumber()
        {
            string result = string.Empty;
            try
            {
                if (StartApp())
                {
                    result = wordApp.Build;
                }
            }
            catch
            {
            }
            finally
            {
                ReleaseOwnedApp();
            }
            return result;
        }
        public static string Version()
        {
            string result = string.Empty;
            try
            {
                if (StartApp())
                {
                    result = wordApp.Version;
                }
            }
            catch
            {
            }
            finally
            {
                ReleaseOwnedApp();
            }
            return result;
        }
        /// <summary>
        /// When this class started Word, it calls `Quit` with all optional arguments omitted, drops
        /// the COM reference and clears the field. An attached instance is neither quit nor
        /// released here; only the ownership flag is reset.
        /// </summary>
        private static void ReleaseOwnedApp()
        {
            if (ownsApp && wordApp != null)
            {
                try
                {
                    object missing = Type.Missing;
                    wordApp.Quit(ref missing, ref missing, ref missing);
                }
                catch
                {
                }
                try
                {
                    Marshal.ReleaseComObject(wordApp);
                }
                catch
                {
                }
                wordApp = null;
            }
            ownsApp = false;
        }
        public static bool StartApp()
        {
            wordApp = null;
            ownsApp = false;
            // `GetActiveObject` throws when no instance is registered, so each failed attempt
            // waits 100 ms. Ten failures cost about one second before a new instance is created.
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    wordApp = Marshal.GetActiveObject("Word.Application") as Word.Application;
                    if (wordApp != null)
                    {
                        break;
                    }
                }
                catch
                {
                }
                Thread.Sleep(100);
            }
            if (wordApp != null)
            {
                return true;
            }
            try
            {
                if (wordApp == null)
                {
                    // Runs only when no running instance was found; success marks the new instance
                    // as owned so `ReleaseOwnedApp` will quit it.
                    wordApp = new Word.ApplicationClass();
                    ownsApp = wordApp != null;
                }
            }
            catch
            {
            }
            if (wordApp == null)
            {
                return false;
            }
            return true;
        }
    }
}
