namespace RapidReportCreator
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using NSpring.Logging;
    using WizardClassLibrary;

    /// <summary>
    /// Shows that a report is being prepared while the report is made from the drop data file
    /// given on the command line (rapid.dat: the template, the template page, then one image per
    /// line), then closes.
    /// </summary>
    public class FormMain : Form
    {
        private readonly PictureBox _progress = new PictureBox { Dock = DockStyle.Top, Height = 40, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Label _message = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public FormMain()
        {
            Text = "Rapid Report";
            ClientSize = new Size(320, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            _progress.Image = Properties.Resources.Progress;
            _message.Text = PreparingReportText(CultureInfo.GetCultureInfo(Language.GetLanguage()));
            Controls.Add(_message);
            Controls.Add(_progress);
            Shown += (s, e) =>
            {
                Refresh();
                string[] args = Environment.GetCommandLineArgs();
                if (args.Length > 1)
                    CreateReport(args[1]);
                Close();
            };
        }

        /// <summary>The "preparing report" text in the language, English where there is none.</summary>
        internal static string PreparingReportText(CultureInfo culture)
        {
            string suffix = culture.Name == "zh-CN" ? "ZhCn" : culture.Name == "zh-TW" ? "ZhTw"
                : culture.TwoLetterISOLanguageName == "nb" || culture.TwoLetterISOLanguageName == "nn" ? "No"
                : culture.TwoLetterISOLanguageName.Substring(0, 1).ToUpperInvariant() + culture.TwoLetterISOLanguageName.Substring(1);
            return Strings.ResourceManager.GetString("PreparingReport" + suffix) ?? Strings.PreparingReportEn;
        }

        /// <summary>Makes the report; what fails is written to RapidReportCreator.log.</summary>
        internal static void CreateReport(string dataFile)
        {
            var log = new Log();
            log.StartLogging("RapidReportCreator.log");
            try
            {
                string[] lines = File.ReadAllLines(dataFile);
                var creator = new ReportCreator();
                if (creator.GetTemplateInfo(lines.Skip(2).ToList(), lines[0], int.Parse(lines[1])))
                    creator.CreateReport();
                else
                    log.LogEvent(Level.Info, "The template " + lines[0] + " could not be read or has no page for images");
            }
            catch (Exception ex)
            {
                log.LogEvent(Level.Exception, "CreateReport " + dataFile + ": " + ex.Message);
            }
            finally
            {
                log.EndLogging();
            }
        }
    }
}
