/*
 * Runs one WMI query against Win32_LogicalDisk, filtered on MediaType and DriveType, and caches
 * each matching disk as a LogicalDisk struct of strings in a private list. The constructor does
 * all of the querying, and LogicalDisks only replays the cached list. Text properties fall back to
 * string.Empty when null, while the free-space and size getters pass byte counts through
 * Conversion.ConvertBytestoMB.
 */
using System.Collections;
using System.Collections.Generic;
using System.Management;

namespace PortalControlLibrary
{
    class LogicalDiskInfo
    {
        #region private properties

        private List<LogicalDisk> logicalDisks = new List<LogicalDisk>();
        /// <summary>
        /// Only disks matching both numeric filters are returned, so changing either number changes
        /// which drives appear.
        /// </summary>
        private readonly string query = "SELECT * FROM Win32_LogicalDisk WHERE MediaType=12 AND DriveType=3";

        #endregion

        #region constructor

        /// <summary>
        /// Swallows every exception, so a failed query leaves the list empty or holding only the
        /// disks read before the error.
        /// </summary>
        public LogicalDiskInfo()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                ManagementObjectCollection managementObjectCollection = searcher.Get();

                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    LogicalDisk ld = new LogicalDisk();
                    ld.description = GetDescription(managementObject);
                    ld.deviceID = GetDeviceID(managementObject);
                    ld.fileSystem = GetFileSystem(managementObject);
                    ld.freeSpace = GetFreeSpace(managementObject);
                    ld.size = GetSize(managementObject);

                    logicalDisks.Add(ld);
                }
            }
            catch { }
        }

        #endregion

        #region public methods

        public IEnumerable LogicalDisks()
        {
            foreach (LogicalDisk ld in logicalDisks)
            {
                yield return ld;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Checks for null before calling ToString, so a missing value gives string.Empty without
        /// relying on the catch. The next two getters do the same.
        /// </summary>
        private string GetDescription(ManagementObject mo)
        {
            string value = string.Empty;
            try
            {
                object o = mo["Description"];
                if (o != null)
                {
                    value = o.ToString();
                }
            }
            catch { }

            return value;
        }

        private string GetDeviceID(ManagementObject mo)
        {
            string value = string.Empty;
            try
            {
                object o = mo["DeviceID"];
                if (o != null)
                {
                    value = o.ToString();
                }
            }
            catch { }

            return value;
        }

        private string GetFileSystem(ManagementObject mo)
        {
            string value = string.Empty;
            try
            {
                object o = mo["FileSystem"];
                if (o != null)
                {
                    value = o.ToString();
                }
            }
            catch { }

            return value;
        }

        /// <summary>
        /// A null FreeSpace makes ToString throw, and the method returns string.Empty. A value that
        /// fails ulong.Parse leaves the raw string from the line before in value, which is returned
        /// unconverted. GetSize below behaves the same way.
        /// </summary>
        private string GetFreeSpace(ManagementObject mo)
        {
            string value = string.Empty;
            try
            {
                value = mo["FreeSpace"].ToString(); 
                ulong v1 = ulong.Parse(value);
                value = Conversion.ConvertBytestoMB(v1);
            }
            catch { }

            return value;
        }

        private string GetSize(ManagementObject mo)
        {
            string value = string.Empty;
            try 
            {
                value = mo["Size"].ToString();
                ulong v1 = ulong.Parse(value);
                value = Conversion.ConvertBytestoMB(v1);
            }
            catch { }
            return value;
        }

        #endregion

        #region structures

        /// <summary>
        /// freeSpace and size hold either the converted text or, when parsing failed, the raw byte
        /// string, so callers cannot assume a single format.
        /// </summary>
        public struct LogicalDisk
        {
            public string description;
            public string deviceID;
            public string fileSystem;
            public string freeSpace;
            public string size;
        }

        #endregion
    }
}
