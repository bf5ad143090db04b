/*
 * Tries to kill each running process whose name matches one of four fixed names, ignoring case.
 * Main takes one snapshot of all processes and checks each against the constants.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace TerminateTrueUpdate
{
	class Program
	{
        private const string R9update = "R9up";
        private const string R8update = "R8up";
        private const string Reporterupdate = "ReporterUpdate";
        private const string ReportCenter = "AlriLio";
        static void Main(string[] args)
		{
            // Processes started after this snapshot are not seen by the loop.
            Process[] pr = Process.GetProcesses();
            foreach (Process pc in pr)
            {
                // ProcessName lacks the file extension, so bare names are compared.
                if (pc.ProcessName.ToLower() == R9update.ToLower() || pc.ProcessName.ToLower() == R8update.ToLower() ||
                    pc.ProcessName.ToLower() == Reporterupdate.ToLower() || pc.ProcessName.ToLower() == ReportCenter.ToLower())
                {
                    // Kill throws if the process has exited or access is denied; such a process
                    // is skipped so later matches are still killed.
                    try
                    {
                        // Kill does not wait for the process to exit before the loop moves on.
                        pc.Kill();
                    }
                    catch (Win32Exception)
                    {
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }
        }
    }
}
