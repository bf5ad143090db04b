/*
 * Records what a plug-in host does with it. Each setter stores its value in a public field,
 * OkToUnload counts its calls and Initialize sets a flag. Tests set AllowUnload and AllowSelect to
 * choose the answers the host receives.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PluginLib;

namespace Reporting.Tests
{
    /// <summary>A plug-in for the Panorama Tool's tests: it records what its host does with it.</summary>
    public class RecordingPlugin : IPlugin
    {
        public readonly Panel Screen = new Panel { Name = "RecordingScreen" };
        /// <summary>
        /// Keeps every value the host assigns to SelectedFile, in order and with duplicates, so a
        /// test can check the whole sequence.
        /// </summary>
        public readonly List<string> SelectedFiles = new List<string>();
        public bool AllowUnload = true;
        public bool AllowSelect = true;
        public int UnloadQuestions;
        public bool Initialized;
        public string LanguageSet;
        public object FilmStripSet;

        public string Name => "Recorder";
        public string Description => "Records its host's calls";
        public string Author => "Tests";
        public string Version => "1.0";
        public object MainInterface => Screen;
        public Image Image => null;
        public IPluginHost Host { get; set; }
        public string Language { set { LanguageSet = value; } }
        public string SelectedFile { set { SelectedFiles.Add(value); } }
        public object FilmStrip { set { FilmStripSet = value; } }
        public int TemperatureUnit { set { } }
        public int DistanceUnit { set { } }
        public bool BeforeSelectFile() => AllowSelect;
        /// <summary>
        /// Counts the question before answering it, so a test sees how often the host asked even
        /// when unloading is refused.
        /// </summary>
        public bool OkToUnload() { UnloadQuestions++; return AllowUnload; }
        public void Initialize() => Initialized = true;
        public void Dispose() { }
    }
}
