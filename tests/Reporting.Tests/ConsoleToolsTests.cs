using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Reporting.Tests
{
    public class ConsoleToolsTests
    {
        static Process Dummy(string dir, string name)
        {
            string exe = Path.Combine(dir, name);
            // A copy of sleep under each updater name gives the tool a running process with that
            // name. The copy is made executable before it is started.
            File.Copy("/bin/sleep", exe, true);
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            return Process.Start(new ProcessStartInfo(exe, "60") { UseShellExecute = false });
        }

        [Fact]
        public void TerminateKillsTheUpdatersWhateverTheCaseAndNoOther()
        {
            string dir = Run.TempDir();
            // The names differ in case on purpose: all four must be ended whatever their case.
            var victims = new[] { "R9up", "r8UP", "ReporterUpdate", "alrilio" }.Select(n => Dummy(dir, n)).ToList();
            Process other = Dummy(dir, "Bystander");
            try
            {
                Run.Exe("TerminateTrueUpdate.exe");
                foreach (Process v in victims)
                    Assert.True(v.WaitForExit(5000), v.StartInfo.FileName + " still runs");
                Assert.False(other.HasExited);
            }
            finally
            {
                // Survivors are killed so that a failing run leaves no sleeping processes behind.
                foreach (Process p in victims.Concat(new[] { other }).Where(p => !p.HasExited))
                    p.Kill();
            }
        }

        [Fact]
        public void RegisterExtensionFixesUpObjPathsSkipsKitFilesAndReportsFailures()
        {
            string dir = Run.TempDir();
            string obj = Path.Combine(dir, "proj", "obj", "Release");
            string bin = Path.Combine(dir, "proj", "bin", "Release");
            Directory.CreateDirectory(obj);
            Directory.CreateDirectory(bin);
            // Files that are not assemblies make every registration fail, so the failure messages
            // can be checked.
            File.WriteAllText(Path.Combine(obj, "x.dll"), "not an assembly");
            File.WriteAllText(Path.Combine(bin, "x.dll"), "not an assembly");
            string kit = Path.Combine(dir, "LogicNP.EZShellExtensions.dll");
            // The kit file must be skipped: the count below allows only the failure for x.dll and
            // the missing file.
            File.WriteAllText(kit, "");

            string output = Run.Exe("RegisterExtension.exe", "-U", Path.Combine(obj, "x.dll"), kit, "missing.dll");

            Assert.Contains("Processing file : " + Path.Combine(obj, "x.dll"), output);
            Assert.Contains("COM Interop unregisteration of assembly failed!", output);
            // The obj path is expected to be fixed up to the matching bin path.
            Assert.Contains(Path.Combine(bin, "x.dll"), output);
            // A relative name is resolved against the tool's own folder.
            Assert.Contains("Processing file : " + Path.Combine(Run.Dir, "missing.dll"), output);
            Assert.Contains("File not found", output);
            // Splitting on both messages gives one more piece than there are messages, so exactly
            // 2 reports are expected.
            Assert.Equal(2, output.Split(new[] { "failed!", "File not found" }, StringSplitOptions.None).Length - 1);

            string noFixup = Run.Exe("RegisterExtension.exe", "-nofixup", Path.Combine(obj, "x.dll"));
            Assert.Contains("COM Interop registeration of assembly failed!", noFixup);
            // With -nofixup the path is used as given, so the bin copy is never mentioned.
            Assert.DoesNotContain(Path.Combine(bin, "x.dll"), noFixup);
        }
    }
}
