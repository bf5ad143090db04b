using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;
using log4net;

namespace FreePanoramaTool.GUI.Objects
{
	/// <summary>
	/// The most-recently-used project list, held in static memory and written to HKCU only by
	/// SaveProjectsToRegistry.
	/// </summary>
	class MruProjects
	{
		#region Private data
		const int MaxMruCount = 10;		
		const string BswRootKey = @"SOFTWARE\VALVOBEX Systems\PanoramaTool";
		const string MruKey = @"SOFTWARE\VALVOBEX Systems\PanoramaTool\MRU";
		static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private static List<string> _projects = new List<string >();
		#endregion

		// Event when the MRU list changes
		public static event EventHandler<EventArgs> MruChanged;

		// Read projects from registry
		public static void ReadProjectsFromRegistry()
		{
			try
			{
				// The list is cleared even when the key is missing, leaving it empty, and in that
				// case no change event is raised.
				_projects.Clear();
				
				RegistryKey keyValue = Registry.CurrentUser.OpenSubKey(MruKey);
				if (keyValue != null)
				{
					string[] valueNames = keyValue.GetValueNames();

					foreach (string valueName in valueNames)
					{
						// Values are read in the order the registry lists them, not by their
						// numeric names.
						string currentFile = keyValue.GetValue(valueName).ToString();
						_projects.Add(currentFile);
					}

					keyValue.Close();
					FireMruChanged();
				}
			}
			catch (Exception ex)
			{
				_log.Error("Cannot read mru projects", ex);
			}
		}

		// Save projects to registry
		public static void SaveProjectsToRegistry()
		{
			{
				try
				{
					RegistryKey keyValue = Registry.CurrentUser.OpenSubKey(MruKey, true);
					if (keyValue == null)
					{
						keyValue = Registry.CurrentUser.CreateSubKey(MruKey);
					}

					if (keyValue != null)
					{

						// All old values are deleted first, so entries left from a longer earlier
						// list do not remain.
						string[] valueNames = keyValue.GetValueNames();

						foreach (string valueName in valueNames )
						{
							keyValue.DeleteValue(valueName);
						}

						// Values are named "1", "2", ... in list order. The oldest entries are skipped
						// and the loop stops once count reaches MaxMruCount, so at most the 9 newest
						// entries, at the end of the list, are written.
						int count = 1;
						int skip = _projects.Count - (MaxMruCount - 1);
						foreach (string fileName in _projects)
						{
							if (skip-- > 0)
								continue;

							keyValue.SetValue(count.ToString(), fileName);
							count++;
							if (count >= MaxMruCount)
								break;
						}


						keyValue.Close();
					}
				}
				catch (Exception ex)
				{
					_log.Error("Cannot save mru projects", ex);
				}
			}
		}

		// Add file to the MRU File
		public static void AddFile(string fileName)
		{
			// Removing first keeps each path once and moves a re-added project to the end of the
			// list.
			RemoveFile(fileName);
			_projects.Add(fileName);
			FireMruChanged();
		}

		// Remove file from MRU List
		public static void RemoveFile(string fileName)
		{
			try
			{
				_projects.Remove(fileName);
				FireMruChanged();
			}
			catch { }
		}

		// get project list
		public static List<string> GetProjects()
		{
			// Returns the live list, not a copy.
			return _projects;
		}

		#region Private


		private static void FireMruChanged()
		{
			if (MruChanged != null)
				MruChanged(null, new EventArgs ());
		}
		#endregion


	}
}
