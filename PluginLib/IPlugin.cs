namespace PluginLib
{
    /// <summary>
    /// A tool that the Panorama Tool hosts on its Analyze tab. The host creates it, sets Host and
    /// Language, calls Initialize, shows MainInterface and passes the user's file selection on.
    /// </summary>
    public interface IPlugin
    {
        string Name { get; }
        string Description { get; }
        string Author { get; }
        string Version { get; }
        /// <summary>The control the host shows for the plug-in.</summary>
        object MainInterface { get; }
        System.Drawing.Image Image { get; }
        IPluginHost Host { get; set; }
        string Language { set; }
        string SelectedFile { set; }
        object FilmStrip { set; }
        int TemperatureUnit { set; }
        int DistanceUnit { set; }
        /// <summary>False keeps the current file selected.</summary>
        bool BeforeSelectFile();
        /// <summary>False keeps the plug-in shown (for example, unsaved work).</summary>
        bool OkToUnload();
        void Initialize();
        void Dispose();
    }

    /// <summary>The program hosting plug-ins.</summary>
    public interface IPluginHost
    {
        /// <summary>A plug-in saved a file.</summary>
        void FileSaved(string fileName, IPlugin plugin);
    }
}
