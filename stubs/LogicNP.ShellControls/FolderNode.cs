// Stand-in for the folders that the LogicNP folder views (WinForms and WPF) hand out; not the
// real library. Both stand-ins build this file.
using System;

namespace LogicNP.FolderViewControl
{
    /// <summary>Identifies a folder; serializable so that a folder can be remembered.</summary>
    [Serializable]
    public class PIDL
    {
        public PIDL(string path) { Path = path; }
        public string Path { get; private set; }
    }

    public class FolderNode
    {
        public FolderNode(string path) { Path = path; Pidl = new PIDL(path); }
        public string Path { get; private set; }
        public PIDL Pidl { get; private set; }
    }

    public class FolderViewEventArgs : EventArgs
    {
        public FolderViewEventArgs(FolderNode node) { Node = node; }
        public FolderNode Node { get; private set; }
    }
}
