using System;
using System.Diagnostics;
using System.IO;

namespace Reporting.Tests
{
    /// <summary>Runs a program of the suite under Mono, as its user starts it.</summary>
    static class Run
    {
        public static string Dir => AppDomain.CurrentDomain.BaseDirectory;

        public static string Exe(string exe, params string[] args)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, exe) + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rep" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}

namespace Reporting.Tests
{
    /// <summary>Seeds the registry that Mono keeps in files (test.runsettings points it at a temporary folder).</summary>
    static class Reg
    {
        public static void Set(Microsoft.Win32.RegistryKey hive, string key, string name, object value)
        {
            using (var k = hive.CreateSubKey(key))
                k.SetValue(name, value);
        }
    }
}
