/*
 * Checks how BradaNo reads image files. FileInformation.OpenFile fills static members that the
 * test then reads, so each call replaces what the last one left, and reopening a file with other
 * units gives converted texts. EtfReader, reached by reflection, turns an emissivity table into a
 * menu. BSWImage is edited, saved to another file and read back. Each test works in its own fresh
 * temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BradaNo;
using DevComponents.DotNetBar;
using Valvobex.Cronos;
using Valvobex.Cronos.IR;
using Xunit;

namespace Reporting.Tests
{
    public class BradaNoTests
    {
        [Fact]
        public void DescribesAnIRImageWithItsUnitsCameraCommentsMeasurementsAndAlarms()
        {
            string file = Path.Combine(Run.TempDir(), "ir.jpg");
            ImageFiles.IR(file);
            // The units given here decide the text of every temperature and distance read below,
            // since values come back as formatted strings carrying their unit.
            FileInformation.OpenFile(file, TemperatureUnit.Celsius, DistanceUnit.Meters);

            Assert.Equal(FileInformation.FileType.IRImage, FileInformation.TypeOfFile);
            Assert.Equal("1.00", FileInformation.Parameters.emissivity);
            Assert.Equal("20.0 °C", FileInformation.Parameters.reflTemp);
            Assert.Equal("2.5 m", FileInformation.Parameters.distance);
            Assert.Equal("21.0 °C", FileInformation.Parameters.atmTemp);
            Assert.Equal("46 %", FileInformation.Parameters.relHumidity);
            Assert.Equal("T-640", FileInformation.CameraInfo.model);
            Assert.Equal("12345", FileInformation.CameraInfo.serialNumber);
            Assert.Equal("North wall", FileInformation.Description);
            Assert.Equal("B2", FileInformation.TextComments.Single(c => c.label == "Building").value);
            Assert.Equal("50.0 °C", FileInformation.Spots.Single().value);
            FileInformation.Area box = FileInformation.Areas.Single();
            // Area and line figures are plain numbers without a unit, while spot and image values
            // carry one.
            Assert.Equal(new[] { "20.0", "50.0", "23.3" }, new[] { box.min, box.max, box.avg });
            Assert.Equal("50.0", FileInformation.Lines.Single().max);
            Assert.Equal("50.0 °C", FileInformation.ImageInfo.max);
            Assert.Equal("80 %", FileInformation.HumidityAlarms.Single().relHumidityLimit);
            Assert.Equal("12.0 °C", FileInformation.InsulationAlarms.Single().alarmTemp);
            Assert.Equal(12.5, FileInformation.ExternalSensors.Single().Value.Value);

            // Reopening the same file replaces the static results. 50.0 °C becomes 50 × 9/5 + 32 =
            // 122.0 °F, and 2.5 m becomes 2.5 / 0.3048 ≈ 8.2 ft.
            FileInformation.OpenFile(file, TemperatureUnit.Fahrenheit, DistanceUnit.Foot);
            Assert.Equal("122.0 °F", FileInformation.Spots.Single().value);
            Assert.Equal("8.2 ft", FileInformation.Parameters.distance);
        }

        [Fact]
        public void DescribesAPhotoByItsExifDateAndAMissingFileAsNoFile()
        {
            // The photo carries only an ASCII date tag, and OpenFile must take the creation date
            // from it rather than from the file just written today.
            string photo = ImageFiles.Photo(Path.Combine(Run.TempDir(), "photo.jpg"), ImageFiles.Tag.Ascii(0x0132, "2019:07:08 09:10:11"));
            FileInformation.OpenFile(photo, TemperatureUnit.Celsius, DistanceUnit.Meters);
            Assert.Equal(FileInformation.FileType.JpegImage, FileInformation.TypeOfFile);
            // Comparing through ToShortDateString keeps the test valid under any culture.
            Assert.Equal(new DateTime(2019, 7, 8).ToShortDateString(), FileInformation.FileProps.createdDate);
            Assert.EndsWith(" KB", FileInformation.FileProps.size);
            Assert.Empty(FileInformation.Spots);

            // A path with no file still gives a result, NoFile with an empty size, rather than an
            // exception.
            FileInformation.OpenFile(Path.Combine(Run.TempDir(), "gone.jpg"), TemperatureUnit.Celsius, DistanceUnit.Meters);
            Assert.Equal(FileInformation.FileType.NoFile, FileInformation.TypeOfFile);
            Assert.Equal(string.Empty, FileInformation.FileProps.size);
        }

        /// <summary>
        /// EtfReader is found by name and called through reflection, so anything OpenEmissivityFile
        /// throws arrives wrapped in a TargetInvocationException.
        /// </summary>
        static ButtonItem OpenEtf(string file) =>
            (ButtonItem)typeof(ValvobexPG).Assembly.GetType("BradaNo.EtfReader")
                .GetMethod("OpenEmissivityFile").Invoke(null, new object[] { file });

        [Fact]
        public void ReadsAnEmissivityTableIntoTheMaterialMenu()
        {
            string table = Path.Combine(Run.TempDir(), "materials.etf");
            // The header line, lines starting with # and the line without '=' add no menu item. A
            // <name> line opens a submenu that <> closes, and spaces around '=' are dropped.
            File.WriteAllLines(table, new[]
            {
                "Emissivity table", "#Error log", "# a comment", "<Metals>", "Steel =0.80", "Copper = 0.07", "Brass=0.60",
                "<>", "Water =0.96", "no value here",
            });
            ButtonItem menu = OpenEtf(table);
            Assert.Equal(new[] { "Metals", "Water 0.96" }, menu.SubItems.Cast<BaseItem>().Select(i => i.Text));
            ButtonItem metals = (ButtonItem)menu.SubItems[0];
            Assert.Equal(new[] { "Steel 0.80", "Copper 0.07", "Brass 0.60" }, metals.SubItems.Cast<BaseItem>().Select(i => i.Text));
            // Each entry's Tag holds its value as a double.
            Assert.Equal(0.07, (double)metals.SubItems[1].Tag);

            File.WriteAllLines(table, new[] { "Broken =x.y" });
            // A value that isn't a number fails with FormatException instead of being skipped like
            // a line with no '='; a missing file fails too.
            var error = Assert.Throws<TargetInvocationException>(() => OpenEtf(table));
            Assert.IsType<FormatException>(error.InnerException);
            Assert.Throws<TargetInvocationException>(() => OpenEtf(table + ".missing"));
        }

        [Fact]
        public void EditedParametersAreSavedAndReadBack()
        {
            string folder = Run.TempDir();
            string original = Path.Combine(folder, "ir.jpg"), copy = Path.Combine(folder, "copy.jpg");
            ImageFiles.IR(original);
            File.Copy(original, copy);
            // The constructor reads the parameters from the file. Setting properties changes only
            // this object until SaveAs writes them out.
            var image = new BSWImage(original);
            Assert.Equal(1.0, image.Emissivity);
            image.Emissivity = 0.85;
            image.Distance = 4.2;
            // SaveAs is tried on an existing copy here and on a path with no file further down,
            // and both must read back the edited values.
            image.SaveAs(copy);

            var reread = new BSWImage(copy);
            Assert.Equal(0.85, reread.Emissivity);
            Assert.Equal(4.2, reread.Distance);
            Assert.Equal("T-640", reread.CameraModel);
            // SaveAs(copy) left the file the image was read from untouched.
            Assert.Equal(1.0, new BSWImage(original).Emissivity);

            string fresh = Path.Combine(folder, "new.jpg");
            image.SaveAs(fresh);
            Assert.Equal(0.85, new BSWImage(fresh).Emissivity);
        }
    }
}
