/*
 * Queries WMI's Win32_ComputerSystem class once, in the constructor, and copies each returned
 * instance into a ComputerSystem struct of strings kept in a private list. Each field is read by
 * its own getter, which returns string.Empty when the property is missing or reading it throws, so
 * one bad property never stops the others. ComputerSystems then replays the cached list and never
 * queries WMI again, so a fresh instance is needed to see current values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Management;

namespace PortalControlLibrary
{
    public class ComputerSystemInfo
    {
        #region private properties

        /// <summary>
        /// Filled only by the constructor and never cleared, so its contents reflect the moment of
        /// construction.
        /// </summary>
        private List<ComputerSystem> computerSystems = new List<ComputerSystem>();
        private readonly string query = "SELECT * FROM Win32_ComputerSystem";

        #endregion

        #region constructor

        /// <summary>
        /// Any exception from the search or the enumeration is swallowed. Systems added before the
        /// failure stay in the list, and a failure before the first one leaves the list empty
        /// instead of throwing to the caller.
        /// </summary>
        public ComputerSystemInfo()
        {
            try
            {
                var searcher = new ManagementObjectSearcher(query);
                ManagementObjectCollection managementObjectCollection = searcher.Get();

                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // Each field is set through a getter that swallows its own errors, so the
                    // struct is still added when some of its fields come back empty.
                    ComputerSystem cs = new ComputerSystem();
                    cs.BootupState = GetBootupState(managementObject);
                    cs.Caption = GetCaption(managementObject);
                    cs.Description = GetDescription(managementObject);
                    cs.Domain = GetDomain(managementObject);
                    cs.Manufacturer = GetManufacturer(managementObject);
                    cs.Model = GetModel(managementObject);
                    cs.NumberOfProcessors = GetNumberOfProcessors(managementObject);
                    cs.PartOfDomain = GetPartOfDomain(managementObject);
                    cs.SystemType = GetSystemType(managementObject);
                    cs.TotalPhysicalMemory = GetTotalPhysicalMemory(managementObject);
                    cs.UserName = GetUserName(managementObject);

                    computerSystems.Add(cs);
                }
            }
            catch { }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Yields the cached structs lazily through a non-generic IEnumerable, so callers must cast
        /// each item to ComputerSystem. Changing a yielded struct does not touch the list, because
        /// structs are copied.
        /// </summary>
        public IEnumerable ComputerSystems()
        {
            foreach (ComputerSystem cs in computerSystems)
            {
                yield return cs;
            }
        }

        #endregion  

        #region private methods

        /// <summary>
        /// Calling ToString on a null property value throws, and the catch turns that into
        /// string.Empty. The other plain string getters below follow the same pattern.
        /// </summary>
        private string GetBootupState(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["BootupState"].ToString(); }
            catch { }
            return value;
        }

        private string GetCaption(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["Caption"].ToString(); }
            catch { }
            return value;
        }

        private string GetDescription(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["Description"].ToString(); }
            catch { }
            return value;
        }

        private string GetDomain(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["Domain"].ToString(); }
            catch { }
            return value;
        }

        private string GetManufacturer(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["Manufacturer"].ToString(); }
            catch { }
            return value;
        }

        private string GetModel(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["Model"].ToString(); }
            catch { }
            return value;
        }

        private string GetNumberOfProcessors(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["NumberOfProcessors"].ToString(); }
            catch { }
            return value;
        }

        public string GetPartOfDomain(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["PartOfDomain"].ToString(); }
            catch { }
            return value;
        }

        public string GetSystemType(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["SystemType"].ToString(); }
            catch { }
            return value;
        }

        /// <summary>
        /// Reads the raw byte count, parses it as ulong and passes it to
        /// Conversion.ConvertBytestoMB. If parsing throws, value still holds the raw string
        /// assigned on the line before, so a caller may get either the converted text or the
        /// unconverted number. Only a null property yields string.Empty.
        /// </summary>
        public string GetTotalPhysicalMemory(ManagementObject mo)
        {
            string value = string.Empty;
            try 
            { 
                value = mo["TotalPhysicalMemory"].ToString();
                ulong val = ulong.Parse(value);
                value = Conversion.ConvertBytestoMB(val);
            }
            
            catch { }
            return value;
        }

        public string GetUserName(ManagementObject mo)
        {
            string value = string.Empty;
            try { value = mo["UserName"].ToString(); }
            catch { }
            return value;
        }

        #endregion

        #region structures

        /// <summary>
        /// Every value is held as a string, including counts and memory, so callers must parse any
        /// value they need as a number. A field is string.Empty where its getter failed.
        /// </summary>
        public struct ComputerSystem
        {
            public string BootupState;
            public string Caption;
            public string Description;
            public string Domain;
            public string Manufacturer;
            public string Model;
            public string NumberOfProcessors;
            public string PartOfDomain;
            public string SystemType;
            public string TotalPhysicalMemory;
            public string UserName;
        }

        #endregion
    }
}
