using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Mosaik;
using PluginLib;

namespace FreePanoramaTool.GUI.Utilities
{
    /// <summary>
    /// Finds the plug-ins of a folder and hosts them: each public class of an assembly there that
    /// implements IPlugin is created, given this host and the language, and initialized.
    /// </summary>
    public class PluginServices : IPluginHost
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly List<Plugin> _availablePlugins = new List<Plugin>();

        /// <summary>Raised when a plug-in saved a file.</summary>
        public event EventHandler<FileSavedEventArgs> FileSavedInPlugin;

        public string Language { get; set; }

        public List<Plugin> AvailablePlugins
        {
            get { return _availablePlugins; }
        }

        /// <summary>
        /// An assembly that can't be loaded, or a plug-in that can't be created, is logged and
        /// passed over.
        /// </summary>
        public void FindPlugins(string folder)
        {
            _availablePlugins.Clear();
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetExportedTypes();
                }
                catch (Exception ex)
                {
                    _log.Warn("Cannot load plug-in assembly " + file, ex);
                    continue;
                }
                foreach (Type type in types.Where(t => !t.IsAbstract && typeof(IPlugin).IsAssignableFrom(t)))
                    AddPlugin(type);
            }
        }

        private void AddPlugin(Type type)
        {
            try
            {
                var instance = (IPlugin)Activator.CreateInstance(type);
                instance.Host = this;
                instance.Language = Language;
                instance.Initialize();
                _availablePlugins.Add(new Plugin(instance));
                _log.Info("Plug-in loaded: " + type.FullName);
            }
            catch (Exception ex)
            {
                _log.Warn("Cannot create plug-in " + type.FullName, ex);
            }
        }

        public Plugin GetByName(string name)
        {
            return _availablePlugins.FirstOrDefault(p => p.Instance.Name == name);
        }

        public void FileSaved(string fileName, IPlugin plugin)
        {
            EventHandler<FileSavedEventArgs> handler = FileSavedInPlugin;
            if (handler != null)
                handler(this, new FileSavedEventArgs(fileName));
        }
    }
}

namespace FreePanoramaTool.GUI
{
    /// <summary>A plug-in found by PluginServices.</summary>
    public class Plugin
    {
        public Plugin(IPlugin instance)
        {
            Instance = instance;
        }

        public IPlugin Instance { get; private set; }
    }
}
