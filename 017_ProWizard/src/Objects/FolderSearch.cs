using System;
using System.IO;
using System.Threading;
using VALVOBEX.ImageSearcher;

namespace ProWizard.Objects
{
    /// <summary>
    /// What the image search looks for, as the search control sets it up.
    /// </summary>
    public class SearchData
    {
        public enum LogicalOperator { AND, OR }

        public string m_searchFolder;
        public bool m_caseSensitive;
        public bool m_exactstring;
        public bool m_searchRecursive;
        public bool m_useDates;
        /// <summary>The creation dates the files must lie between, both included.</summary>
        public DateTime m_startDate;
        public DateTime m_endDate;
        public LogicalOperator m_logicalOperator;
        public string m_text1;
        public string m_text2;
    }

    /// <summary>
    /// Runs the image search on a thread of its own and reports what it finds to the search
    /// control, on the control's thread.
    /// </summary>
    public class FolderSearch
    {
        private Thread m_thread;
        private volatile bool m_stop;

        public bool IsSearching()
        {
            return m_thread != null && m_thread.IsAlive;
        }

        public void StopSearching()
        {
            m_stop = true;
        }

        /// <summary>
        /// Searches the folder for the images whose names match the texts (and whose creation
        /// dates are in the range, when dates are used); the callbacks come from the search's
        /// thread: Running first, then each folder entered and image found, then Completed, or
        /// Stopped when StopSearching was called.
        /// </summary>
        public void StartSearch(string folder, SearchData data, Action<string> imageFound, Action<string> searchingFolder, Action<SearchThreadState> threadStatus)
        {
            m_stop = false;
            bool and = data.m_logicalOperator == SearchData.LogicalOperator.AND;
            Func<DateTime, bool> inDateRange = created => created >= data.m_startDate && created <= data.m_endDate;
            m_thread = new Thread(() =>
            {
                threadStatus(SearchThreadState.Running);
                bool completed = !Directory.Exists(folder) || ImageSearch.Run(folder, data.m_searchRecursive,
                    file => ImageSearch.NameMatches(file, data.m_text1, data.m_text2, and, data.m_caseSensitive, data.m_exactstring)
                        && (!data.m_useDates || inDateRange(File.GetCreationTime(file))),
                    imageFound, searchingFolder, () => m_stop);
                threadStatus(completed ? SearchThreadState.Completed : SearchThreadState.Stopped);
            });
            m_thread.IsBackground = true;
            m_thread.Start();
        }
    }
}

namespace ProWizard
{
    /// <summary>
    /// Joins the search to the search control, kept apart from FolderSearch so that the search
    /// itself needs no WPF.
    /// </summary>
    public static class FolderSearchControl
    {
        /// <summary>Searches for the control and calls it back on its own thread.</summary>
        public static void StartSearch(this Objects.FolderSearch search, Controls.ImageSearch owner, string folder, Objects.SearchData data)
        {
            search.StartSearch(folder, data,
                file => owner.Dispatcher.BeginInvoke(new Action(() => owner.ImageFound(file))),
                current => owner.Dispatcher.BeginInvoke(new Action(() => owner.SearchingFolder(current))),
                state => owner.Dispatcher.BeginInvoke(new Action(() => owner.ThreadStatus(state))));
        }
    }
}
