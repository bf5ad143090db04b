// Stand-in for LogicNP EZShellExtensions: a drop handler that Explorer calls when files are
// dropped on a file of the extension it is registered for. It is not the real library; Explorer
// is the host, and whatever plays its part calls Drop.
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LogicNP.EZShellExtensions
{
    /// <summary>The file extension a shell extension serves.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TargetExtensionAttribute : Attribute
    {
        public TargetExtensionAttribute(string extension, bool register)
        {
            Extension = extension;
            Register = register;
        }

        public string Extension { get; private set; }
        public bool Register { get; private set; }
    }

    public class DragDropEventArgs : EventArgs
    {
    }

    public abstract class DropExtension
    {
        /// <summary>The file the files were dropped on.</summary>
        public string TargetFile { get; private set; }

        /// <summary>The files dropped.</summary>
        public string[] Files { get; private set; }

        protected virtual DragDropEffects OnDragEnter(DragDropEventArgs e) => DragDropEffects.None;

        protected virtual DragDropEffects OnDragDrop(DragDropEventArgs e) => DragDropEffects.None;

        /// <summary>What the shell does when files are dropped on the target: enter, then drop if accepted.</summary>
        public DragDropEffects Drop(string targetFile, string[] files)
        {
            TargetFile = targetFile;
            Files = files;
            var e = new DragDropEventArgs();
            return OnDragEnter(e) == DragDropEffects.None ? DragDropEffects.None : OnDragDrop(e);
        }

        /// <summary>Registers the handler as the drop handler of its extensions (HKCU\Software\Classes).</summary>
        public static void RegisterExtension(Type type)
        {
            string clsid = type.GUID.ToString("B").ToUpperInvariant();
            foreach (TargetExtensionAttribute target in Targets(type).Where(t => t.Register))
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + target.Extension + @"\shellex\DropHandler"))
                    key.SetValue(string.Empty, clsid);
        }

        public static void UnRegisterExtension(Type type)
        {
            foreach (TargetExtensionAttribute target in Targets(type))
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + target.Extension + @"\shellex\DropHandler", false);
        }

        private static TargetExtensionAttribute[] Targets(Type type) =>
            (TargetExtensionAttribute[])type.GetCustomAttributes(typeof(TargetExtensionAttribute), false);
    }
}
