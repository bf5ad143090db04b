/*
 * Opens one image through FileInformation, with the path from the first argument or sample-ir.jpg
 * in the working folder, then shows a ValvobexPG filling a fixed-size window. OpenFile comes first
 * because the window title reads FileInformation.FileProps.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradaNo;
using Valvobex.Cronos;
using Valvobex.Cronos.IR;

namespace BradaNoViewer
{
    /// <summary>Opens the image file given as argument and shows BradaNo's panels for it.</summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            FileInformation.OpenFile(args.Length > 0 ? args[0] : "sample-ir.jpg", TemperatureUnit.Celsius, DistanceUnit.Meters);
            var form = new Form { Text = FileInformation.FileProps.fileName, ClientSize = new Size(420, 760) };
            var panels = new ValvobexPG { Dock = DockStyle.Fill };
            form.Controls.Add(panels);
            panels.FillInformation();
            Application.Run(form);
        }
    }
}
