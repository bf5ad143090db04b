/*
 * Reads operating system details from WMI once, when the object is constructed, and exposes them
 * as a list of `OperatingSystem` records. The constructor runs the `Win32_OperatingSystem` query
 * and, for each returned object, calls one private getter per property to fill a new struct. Each
 * getter swallows its own failures, so one unreadable property yields a fallback string instead of
 * losing the whole record. A failure in the query or enumeration itself ends construction quietly,
 * leaving whatever records were already added.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Globalization;
using PortalControlLibrary;

namespace PortalControlLibrary
{
    public class OperatingSystemInfo
    {
        /// <summary>
        /// WQL query against the `Win32_OperatingSystem` class, issued once by the constructor
        /// through `ManagementObjectSearcher`.
        /// </summary>
        private readonly string query = "SELECT * FROM Win32_OperatingSystem";
        /// <summary>
        /// Filled only by the constructor; after construction nothing adds to or removes from it,
        /// and it stays empty if the query fails before any row is read.
        /// </summary>
        private List<OperatingSystem> operatingSystems = new List<OperatingSystem>();
        /// <summary>
        /// Returns a lazy non-generic enumerable over the list, so callers receive each struct
        /// boxed as object and must cast it to `OperatingSystemInfo.OperatingSystem`. Because the
        /// element is a struct, changing the unboxed value does not change the stored record.
        /// </summary>
        public System.Collections.IEnumerable OperatingSystems()
        {
            foreach (var os in operatingSystems)
            {
                yield return os;
            }
        }
        /// <summary>
        /// All WMI access happens here, synchronously, so constructing the object costs a full
        /// query round-trip. The empty outer catch covers only searcher, `Get` or enumeration
        /// failures, because every per-property getter already catches its own exceptions.
        /// </summary>
        public OperatingSystemInfo()
        {
            try
            {
                ManagementObjectSearcher moSearcher = new ManagementObjectSearcher(query);
                ManagementObjectCollection mos = moSearcher.Get();
                foreach (ManagementObject mo in mos)
                {
                    OperatingSystem os = new OperatingSystem();
                    os.BootDevice = GetBootDevice(mo);
                    os.BuildNumber = GetBuildNumber(mo);
                    os.Caption = GetCaption(mo);
                    os.CodeSet = GetCodeSet(mo);
                    os.CountryCode = GetCountryCode(mo);
                    os.CSDVersion = GetCSDVersion(mo);
                    os.CSName = GetCSName(mo);
                    os.CurrentTimeZone = GetCurrentTimeZone(mo);
                    os.FreePhysicalMemory = GetFreePhysicalMemory(mo);
                    os.ServicePackMajorVersion = GetServicePackMajorVersion(mo);
                    os.ServicePackMinorVersion = GetServicePackMinorVersion(mo);
                    os.Version = GetVersion(mo);
                    os.SystemDirectory = GetSystemDirectory(mo);
                    os.WindowsDirectory = GetWindowsDirectory(mo);
                    os.OSLanguage = GetOSLanguage(mo);
                    operatingSystems.Add(os);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Pattern shared by the getters below. The result starts as an empty string, and indexing
        /// a missing property or calling `ToString` on a null value throws. That exception is
        /// caught, so the caller gets the empty string rather than an error.
        /// </summary>
        private string GetBootDevice(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["BootDevice"].ToString();
            }
            catch
            {
            }
            return result;
        }
        private string GetBuildNumber(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["BuildNumber"].ToString();
            }
            catch
            {
            }
            return result;
        }
        private string GetCodeSet(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["CodeSet"].ToString();
            }
            catch
            {
            }
            return result;
        }
        private string GetCountryCode(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["CountryCode"].ToString();
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// A null `CSDVersion` value makes `ToString` throw before the null check runs, so that
        /// case reaches the catch and returns the initial empty string.
        /// </summary>
        private string GetCSDVersion(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["CSDVersion"].ToString();
                if (result == null)
                {
                    result = string.Empty;
                }
            }
            catch
            {
            }
            return result;
        }
        private string GetCSName(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["CSName"].ToString();
                if (result == null)
                {
                    result = string.Empty;
                }
            }
            catch
            {
            }
            return result;
        }
        private string GetCurrentTimeZone(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["CurrentTimeZone"].ToString();
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// The raw text is stored in `result` before parsing. If `UInt64.Parse` or
        /// `Conversion.ConvertKBtoMB` throws, the method returns the unconverted WMI string rather
        /// than empty. On success the return value is whatever string `ConvertKBtoMB` produces.
        /// </summary>
        private string GetFreePhysicalMemory(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["FreePhysicalMemory"].ToString();
                UInt64 bytes = UInt64.Parse(result);
                result = Conversion.ConvertKBtoMB(bytes);
            }
            catch
            {
            }
            return result;
        }
        private string GetCaption(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["Caption"].ToString();
            }
            catch
            {
            }
            return result;
        }
        private string GetVersion(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["Version"].ToString();
            }
            catch
            {
            }
            return result;
        }
        private string GetServicePackMajorVersion(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["ServicePackMajorVersion"].ToString();
            }
            catch
            {
            }
            return result;
        }
        private string GetServicePackMinorVersion(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["ServicePackMinorVersion"].ToString();
            }
            catch
            {
            }
            return result;
        }
        private string GetSystemDirectory(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["SystemDirectory"].ToString();
            }
            catch
            {
            }
            return result;
        }
        private string GetWindowsDirectory(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["WindowsDirectory"].ToString();
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// Treats the property as a numeric culture identifier and returns that culture's English
        /// name; for example, 1033 yields "English (United States)". If parsing or the
        /// `CultureInfo` constructor fails, the raw numeric string already held in `result` is
        /// returned instead.
        /// </summary>
        private string GetOSLanguage(ManagementObject mo)
        {
            string result = string.Empty;
            try
            {
                result = mo["OSLanguage"].ToString();
                CultureInfo ci = new CultureInfo(int.Parse(result));
                return ci.EnglishName;
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// Plain record whose fields are all strings, whatever the WMI type. Only fifteen fields
        /// are assigned by the constructor. The others keep the default null, so consumers must not
        /// assume every field holds text.
        /// </summary>
        public struct OperatingSystem
        {
            public string BootDevice;
            public string BuildNumber;
            public string BuildType;
            public string Caption;
            public string CodeSet;
            public string CountryCode;
            public string CSDVersion;
            public string CSName;
            public string CurrentTimeZone;
            public string Debug;
            public string Description;
            public string Distributed;
            public string EncryptionLevel;
            public string ForegroundApplicationBoost;
            public string FreePhysicalMemory;
            public string FreeSpaceInPagingFiles;
            public string FreeVirtualMemory;
            public string InstallDate;
            public string LargeSystemCache;
            public string LastBootUpTime;
            public string LocalDateTime;
            public string Locale;
            public string Manufacturer;
            public string MaxNumberOfProcesses;
            public string MaxProcessMemorySize;
            public string Name;
            public string NumberOfLicensedUsers;
            public string NumberOfProcesses;
            public string NumberOfUsers;
            public string Organization;
            public string OSLanguage;
            public string OSProductSuite;
            public string OSType;
            public string OtherTypeDescription;
            public string PAEEnabled;
            public string PlusProductID;
            public string PlusVersionNumber;
            public string Primary;
            public string ProductType;
            public string QuantumLength;
            public string QuantumType;
            public string RegisteredUser;
            public string SerialNumber;
            public string ServicePackMajorVersion;
            public string ServicePackMinorVersion;
            public string SizeStoredInPagingFiles;
            public string Status;
            public string SuiteMask;
            public string SystemDevice;
            public string SystemDirectory;
            public string SystemDrive;
            public string TotalSwapSpaceSize;
            public string TotalVirtualMemorySize;
            public string TotalVisibleMemorySize;
            public string Version;
            public string WindowsDirectory;
        }
    }
}
