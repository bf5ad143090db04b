using System;
using System.IO;
using Valvobex.Cronos;
using Valvobex.Cronos.IR;

namespace Mosaik
{
    /// <summary>
    /// The properties of the file last opened: its name, dates and size, and for an IR image the
    /// camera that took it. Each OpenFile replaces them.
    /// </summary>
    public static class FileInformation
    {
        public struct FileProperties { public string fileName; public string createdDate; public string createdTime; public string modified; public string size; }
        public struct CameraInformation { public string lens; public string filter; public string model; public string serialNumber; }

        public static FileProperties FileProps { get; private set; }
        public static CameraInformation CameraInfo { get; private set; }

        /// <summary>A missing file leaves everything empty; a file that is no IR image has no camera.</summary>
        public static void OpenFile(string fileName)
        {
            FileProps = new FileProperties { fileName = Path.GetFileName(fileName), createdDate = string.Empty, createdTime = string.Empty, modified = string.Empty, size = string.Empty };
            CameraInfo = new CameraInformation { lens = string.Empty, filter = string.Empty, model = string.Empty, serialNumber = string.Empty };
            var info = new FileInfo(fileName);
            if (!info.Exists)
                return;
            DateTime created = info.CreationTime;
            try
            {
                var image = new IRImage();
                IRIO.Open(fileName, image);
                created = image.DateTime;
                CameraInfo = new CameraInformation
                {
                    lens = image.CameraInformation.Lens,
                    filter = image.CameraInformation.Filter,
                    model = image.CameraInformation.Model,
                    serialNumber = image.CameraInformation.SerialNumber,
                };
            }
            catch (Exception)
            {
            }
            FileProps = new FileProperties
            {
                fileName = info.Name,
                createdDate = created.ToShortDateString(),
                createdTime = created.ToShortTimeString(),
                modified = info.LastWriteTime.ToShortDateString() + " " + info.LastWriteTime.ToShortTimeString(),
                size = (info.Length / 1024 + 1) + " KB",
            };
        }
    }
}
