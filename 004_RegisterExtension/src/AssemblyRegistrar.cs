/*
 * Registers or unregisters .NET assemblies for COM interop from the command line. Main first wires
 * an assembly-resolve handler, then parses arguments into static settings and a file list, fills a
 * skip list of file names, and builds probe directories from the given files plus two install
 * directories read from the current user's registry. Each listed file that is not skipped and
 * exists may be redirected from an obj output path to its bin counterpart, then is loaded and
 * passed to RegistrationServices. Dependencies that fail to load are searched for in the probe
 * directories.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RegisterExtension
{
	class AssemblyRegistrar
	{
		/// <summary>
		/// Full paths of the assemblies named on the command line, in argument order; duplicates
		/// are kept.
		/// </summary>
		private static StringCollection files = new StringCollection();
		/// <summary>
		/// Distinct directories, in insertion order, that MyResolveEventHandler probes; filled only
		/// by InitCodeBases.
		/// </summary>
		private static StringCollection codeBases = new StringCollection();
		/// <summary>
		/// Lower-case file names that Main skips entirely; IsKnownFile matches case-insensitively
		/// by lowering the candidate name.
		/// </summary>
		private static StringCollection knownFiles = new StringCollection();

		private static bool install;
        private static bool useCodeBase;
		private static bool noFixup;

		private static void RegasmAssembly(string assembly)
		{
			try
			{
				//use the RegistrationServices class in System.Runtime.InteropServices
				RegistrationServices rs = new RegistrationServices();

                // ProcessArguments always sets useCodeBase to true, so the assembly's code base is
                // written to the registry during registration.
                AssemblyRegistrationFlags arf = useCodeBase ?
                    AssemblyRegistrationFlags.SetCodeBase :
                    AssemblyRegistrationFlags.None;

				// LoadFrom failures such as a bad image land in the catch, so one bad assembly
				// does not stop the loop in Main.
				bool success = rs.RegisterAssembly(Assembly.LoadFrom(assembly), arf);
				if (success)
				{
					Console.WriteLine("Assembly registered for COM Interop");
				}
				else
				{
					Console.WriteLine("COM Interop registeration of assembly failed!");
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("COM Interop registeration of assembly failed!" + e.ToString());
			}
		}

		private static void UnRegasmAssembly(string assembly)
		{
			try
			{
				//use the RegistrationServices class in System.Runtime.InteropServices
				RegistrationServices rs = new RegistrationServices();

				bool success = rs.UnregisterAssembly(Assembly.LoadFrom(assembly));
				if (success)
				{
					Console.WriteLine("Assembly unregistered from COM Interop");
				}
				else
				{
					Console.WriteLine("COM Interop unregisteration of assembly failed!");
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("COM Interop unregisteration of assembly failed!" + e.ToString());
			}
		}

		private static Assembly MyResolveEventHandler(object sender, ResolveEventArgs e)
		{
			Assembly asmb = null;

			string name = e.Name;
			string[] splits = name.Split(',');
			string assPart = splits[0] + ".dll";

			foreach(string cb in codeBases)
			{
				string fqName = Path.Combine(cb, assPart);

				// Load errors are swallowed so the next directory can be tried; returning null
				// lets the runtime raise its usual load failure.
				try
				{
					if (File.Exists(fqName))
					{
						asmb = Assembly.LoadFrom(fqName);
					}
				}
				catch
				{}
				if (asmb != null)
				{
					return asmb;
				}
			}

			return null;
		}

		private static string GetEZNSEInstallDir()
		{
			string retVal = null;
			//get EZNamespaceExtensions extension dir
			using (RegistryKey key =
					   Registry.CurrentUser.OpenSubKey(@"SOFTWARE\LogicNPSoftware\EZNamespaceExtensions.Net"))
			{
				if (key != null)
				{
					// read install dir
					retVal = key.GetValue("InstallDir") as string;
				}
			}
			return retVal;
		}

		private static string GetEZSEInstallDir()
		{
			string retVal = null;
			//get EZShellExtensions extension dir
			using (RegistryKey key =
					   Registry.CurrentUser.OpenSubKey(@"SOFTWARE\LogicNPSoftware\EZShellExtensions.Net"))
			{
				if (key != null)
				{
					// read install dir
					retVal = key.GetValue("InstallDir") as string;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Must run after ProcessArguments, since it reads files; directories of the given files
		/// are probed before the registry install directories.
		/// </summary>
		private static void InitCodeBases()
		{
			foreach(string f in files)
			{
				string codeBase = Path.GetDirectoryName(f);
				if (!codeBases.Contains(codeBase))
				{
					codeBases.Add(codeBase);
				}
			}

			string nseInstallDir = GetEZNSEInstallDir();
			if (nseInstallDir != null)
			{
				if (!codeBases.Contains(nseInstallDir))
					codeBases.Add(nseInstallDir);
			}

			string seInstallDir = GetEZSEInstallDir();
			if (seInstallDir != null)
			{
				if (!codeBases.Contains(seInstallDir))
					codeBases.Add(seInstallDir);
			}
		}

		private static void ProcessArguments(string[] args)
		{
            // Defaults before parsing are install mode with fixup; flags are case-insensitive, and
            // a later -i or -u overrides an earlier one.
            useCodeBase = true;
			install = true;
			noFixup = false;

			foreach(string a in args)
			{
				string arg = a.ToLower();
				if (arg == "-i")
				{
					install = true;
				}
				else if (arg == "-u")
				{
					install = false;
				}
				else if (arg == "-nofixup")
				{
					noFixup = true;
				}
				else 
				{
					string path = Path.GetDirectoryName(a);

					// A bare name such as "Ext.dll" is taken relative to the executable's
					// directory, not the current working directory.
					if (path == null || path == string.Empty)
					{
						path = Path.Combine(Application.StartupPath, a);
						files.Add(path);
					}
					else
					{
						files.Add(a);
					}
				}
			}
		}

		/// <summary>
		/// Example: C:\proj\obj\Debug\Ext.dll has type dir "Debug" and grandparent "obj", so it
		/// becomes C:\proj\bin\Debug\Ext.dll, or C:\proj\bin\Ext.dll if that file does not exist;
		/// the fallback is returned without an existence check. Paths whose grandparent is not obj
		/// are returned unchanged.
		/// </summary>
		private static string FixupPath(string path)
		{
			string retVal = path;
			
			string assemblyName = Path.GetFileName(retVal);
			string targetDir = Path.GetDirectoryName(retVal);
			string targetTypeDir = Path.GetFileName(targetDir);
			targetDir = Path.GetDirectoryName(targetDir);
			string targetFileDir = Path.GetFileName(targetDir);;

			if (targetFileDir != null && targetFileDir.ToLower() == "obj")
			{
				targetDir = Path.GetDirectoryName(targetDir);
				retVal = Path.Combine(targetDir, "bin");
				retVal = Path.Combine(retVal, targetTypeDir);
				retVal = Path.Combine(retVal, assemblyName);
				if (!File.Exists(retVal))
				{
					retVal = Path.Combine(targetDir, "bin");
					retVal = Path.Combine(retVal, assemblyName);
				}
			}
			return retVal;
		}

		private static void InitKnownFiles()
		{
			knownFiles.Add("logicnp.eznamespaceextensions.dll");
			knownFiles.Add("logicnp.ezshellextensions.dll");
			knownFiles.Add("logicnp.ezshellextensions20.dll");
			knownFiles.Add("logicnp.propsheetextensionhelper.dll");
		}

		private static bool IsKnownFile(string assembly)
		{
			string assemblyName = Path.GetFileName(assembly);
			return knownFiles.Contains(assemblyName.ToLower());
		}

		[STAThread]
		static void Main(string[] args)
		{
			// Registered before any load so that dependencies of the target assemblies resolve
			// from codeBases during registration.
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

			ProcessArguments(args);
			InitKnownFiles();
			InitCodeBases();

			foreach(string f in files)
			{
				string assembly = f;
				Console.WriteLine("\nProcessing file : " + assembly);

				if (!IsKnownFile(assembly))
				{
					// The existence check is on the original path, before FixupPath may redirect
					// it.
					if (!File.Exists(assembly))
					{
						Console.WriteLine("File not found");
						continue;
					}

					if (!noFixup)
					{
					    assembly = FixupPath(assembly);
					}

					if (install)
					{
						RegasmAssembly(assembly);
					}
					else
					{
						UnRegasmAssembly(assembly);
					}
				}
			}
		}
	}
}
