using System;
using System.IO;
using NSpring.Logging;

namespace WizardClassLibrary
{
    public class Log
    {
        private Logger m_logger;
        private string m_fileName;

        /// <summary>
        ///  Start logging function - Start to log for Testing purposes.
        /// </summary>
        /// <param name="fileName">The file name</param>
        public void StartLogging(string fileName)
        {
            // Must be set before GetLogFileName, which builds the path from it. StartLogging must
            // also run before LogEvent or EndLogging.
            m_fileName = fileName;
            m_logger = Logger.CreateFileLogger(GetLogFileName(), "{ts}{z}  [{ln:1w}]  {msg}");
            m_logger.IsBufferingEnabled = true;
            // With buffering on, entries are held in memory and written in batches rather than one
            // by one.
            m_logger.BufferSize = 1000;
            m_logger.Open();
        }

        /// <summary>
        /// Global closing function - Close all Logs.
        /// </summary>
        public void EndLogging()
        {
            m_logger.Close();
        }

        /// <summary>
        /// logEvent function
        /// </summary>
        /// <param name="level">The application level</param>
        /// <param name="text">The log text</param>
        public void LogEvent(Level level, string text)
        {
            m_logger.Log(level, text);
        }

        /// <summary>
        /// Gets the log filename.
        /// </summary>
        /// <returns>The log file name</returns>
        private string GetLogFileName()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            path += @"\VALVOBEX Systems\VALVOBEX Reporter";

            string fullPath = string.Empty;
            // If the folder cannot be created, the log goes to the root of drive C instead.
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch
                {
                    fullPath = @"c:\" + m_fileName;
                }
            }

            if (fullPath.Length == 0)
            {
                fullPath = path + @"\" + m_fileName;
            }

            return fullPath;
        }
    }
}
