/*
 * Adapts the Mosaik panorama tool to a plugin host's IPlugin contract by forwarding host settings
 * (language, temperature unit, film strip, file selection) to one wrapped Mosaik instance.
 * Initialize subscribes to the tool's FileSaved event so that each save can be reported back to
 * the host once Host is set. Setting Language builds a culture, binds the resource manager and
 * reloads the localized Name, which stays empty until then. The host's icon is read from an
 * embedded PNG each time Image is accessed.
 */
using System;
using System.IO;
using System.Reflection;
using PluginLib;
using System.Windows.Forms;
using Mosaik;
using System.Globalization;
using System.Resources;

using System.Reflection;
using Valvobex.Cronos.Image;
using Valvobex.Cronos.Format.Interfaces;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Drawing;
using System.Text;
using System.Windows.Forms.Integration;

using System.Windows.Forms;

using MITFormat = Valvobex.Cronos.Format.Interfaces;
using AlgLib = Valvobex.Cronos.ImageProcessing;
using Valvobex.Cronos.ImageProcessing;
using Valvobex.Cronos.Image;


namespace Mosaik
{
	public class Plugin : IPlugin
	{
		private string _name = string.Empty;
		private string _description = "Tool to create panorama image by combining images.";
		private string _author = "Northwind Thermal";
		private string _version = "2.1.0";
		/// <summary>
		/// The single tool instance that every setter forwards to and that the host receives
		/// through MainInterface.
		/// </summary>
		private Mosaik mosaik = new Mosaik();
		private IPluginHost _host;
		private string language = string.Empty;
		System.Globalization.CultureInfo _ci;
        /// <summary>
        /// Null until Language is set, as is _ci, so a lookup made earlier fails and falls into the
        /// catch.
        /// </summary>
        private System.Resources.ResourceManager resourceManager;
        private void LoadResourceStrings()
        {
            _name = GetResourceString("LABEL_MOSAIK_TOOL_NAME", "Mosaik", resourceManager);
        }
        /// <summary>
        /// Gets a <see cref="string"/> from the resource manager for the used language
        /// </summary>
        /// <param name="label">Label to be read from the resource manager</param>
        /// <param name="defaultValue">In case no string could be read form the resource file, this value will be returned</param>
        /// <param name="resourceManager"></param>
        private string GetResourceString(string label, string defaultValue, System.Resources.ResourceManager resourceManager)
        {

            string labelValue;
            // ResourceManager.GetString returns null for a key it cannot find, so defaultValue
            // only replaces lookups that throw.
            try
            {
                labelValue = resourceManager.GetString(label, _ci);
            }
            catch (Exception)
            {
                labelValue = defaultValue;
            }
            return labelValue;
        }

		#region IPlugin Members
		object _filmStrip;

		public string Description
		{
			get { return _description; }
		}

		public string Author
		{
			get { return _author; }
		}

		public string Name
		{
			get { return _name; }
		}

        public object MainInterface
        {
            get { return mosaik; }
        }
		public bool BeforeSelectFile()
		{
			return true;
		}

		public string Version
		{
			get { return _version; }
		}

		public string SelectedFile
		{
			set
			{
				// The assigned path is not used; each assignment just calls the tool's
				// ToggleMultiSelect.
				mosaik.ToggleMultiSelect();
			}
		}

		public string Language
		{
			set
			{
                language = value;
                // The CultureInfo constructor throws for an unrecognized culture name, leaving the
                // resource manager, Name and the tool's language unchanged.
                _ci = new CultureInfo(language);

                resourceManager = Languages.MosaikResources.ResourceManager;
                // Must follow the two assignments above, because the lookup reads both _ci and
                // resourceManager.
                LoadResourceStrings();
                mosaik.Language = value;
			}
		}

		public bool OkToUnload()
		{
			// The host may unload the plugin only when the tool's BeforeSelectFile returns true.
			return mosaik.BeforeSelectFile();
		}

		public int TemperatureUnit
		{
			set
			{
				mosaik.TemperatureUnits = value;
			}
		}

		public int DistanceUnit
		{
			set { /* @NOTE: Not used in this Plugin */ }
		}

		public System.Drawing.Image Image
		{
			get
			{
				System.Drawing.Image imgPanorama = null;

				try
				{
					Assembly _assembly = Assembly.GetExecutingAssembly();
					// The manifest name is the namespace plus the file name, and the call returns
					// null rather than throwing when the resource is absent.
					Stream _strmIcon = _assembly.GetManifestResourceStream("Mosaik.Panorama64.png");
					if (_strmIcon != null)
					{
						// Image.FromStream needs its stream to stay open for the image's lifetime,
						// so the stream is not disposed here.
						imgPanorama = System.Drawing.Image.FromStream(_strmIcon);
					}

				}
				catch { throw; }
				return imgPanorama;
			}
		}

		public void Initialize()
		{
			// Each call adds the handler again, so calling Initialize twice would report every
			// save twice.
			mosaik.FileSaved += mosaik_FileSaved;
		}

		public void Dispose()
		{
		}

		public IPluginHost Host
		{
			get
			{
				return _host;
			}
			set
			{
				_host = value;
			}
		}

		void mosaik_FileSaved(object sender, FileSavedEventArgs e)
		{
			// Saves made before Host is assigned are not reported to anyone.
			if (_host != null)
				_host.FileSaved(e.FileName, this);
		}

		public object FilmStrip
        {
			set
			{
				_filmStrip = value;
				mosaik.FilmStrip = value;
			}
		}

		#endregion
	}
}
