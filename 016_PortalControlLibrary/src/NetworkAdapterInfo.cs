/*
 * Enumerates every Win32_NetworkAdapter instance through WMI once, at construction, and stores one
 * NetworkAdapter struct per adapter in a private list that NetworkAdapters returns. Adapter type
 * and connection status are read as integers and cast onto the nested enums by position, so the
 * order of the enum members must match the numeric codes. The remaining fields are plain strings.
 * Each getter falls back to a default, Unknown or string.Empty, instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management;

namespace PortalControlLibrary
{
    class NetworkAdapterInfo
    {
        #region private properties

        private List<NetworkAdapter> networkAdapters = new List<NetworkAdapter>();
        private readonly string query = "SELECT * FROM Win32_NetworkAdapter";

        #endregion

        #region constructor

        /// <summary>
        /// Exceptions are swallowed, leaving whatever adapters were added before the failure.
        /// </summary>
        public NetworkAdapterInfo()
        {
            try
            {
                var searcher = new ManagementObjectSearcher(query);
                ManagementObjectCollection managementObjectCollection = searcher.Get();

                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    NetworkAdapter na = new NetworkAdapter();
                    na.adapterType = GetAdapterType(managementObject);
                    na.description = GetDescription(managementObject);
                    na.deviceID = GetDeviceID(managementObject);
                    na.manufacturer = GetManufacturer(managementObject);
                    na.netConnectionStatus = GetNetConnectionStatus(managementObject);

                    networkAdapters.Add(na);
                }
            }
            catch { }
        }

        #endregion

        #region public methods

        public IEnumerable NetworkAdapters()
        {
            foreach (NetworkAdapter na in networkAdapters)
            {
                yield return na;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Reads AdapterTypeID, parses its text as int and casts it, so the number selects a member
        /// by declaration order: 0 gives Ethernet and 9 gives Wireless. A null value keeps Unknown,
        /// and a non-numeric one throws in int.Parse and also keeps Unknown. The cast has no range
        /// check, so a number above 14 yields an enum value with no named member.
        /// </summary>
        private AdapterType GetAdapterType(ManagementObject mo)
        {
            AdapterType value = AdapterType.Unknown;
            try 
            { 
                object o = mo.GetPropertyValue("AdapterTypeID");
                if(o != null)
                {
                    value = (AdapterType)int.Parse(o.ToString()); 
                }
            }
            catch { }

            return value;
        }

        private string GetDescription(ManagementObject mo)
        { 
            String value = string.Empty;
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
            String value = string.Empty;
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

        private string GetManufacturer(ManagementObject mo) 
        {
            String value = string.Empty;
            try
            {
                object o = mo["Manufacturer"];
                if (o != null)
                {
                    value = o.ToString();
                }
            }
            catch { }

            return value;
        }

        /// <summary>
        /// Uses the same mapping as GetAdapterType: the status number indexes the enum in
        /// declaration order, so 2 becomes Connected and 7 becomes MediaDisconnected. Null or
        /// unparsable values stay Unknown.
        /// </summary>
        private NetConnectionStatus GetNetConnectionStatus(ManagementObject mo)
        {
            NetConnectionStatus value = NetConnectionStatus.Unknown;
            try
            {
                object o = mo["NetConnectionStatus"];
                if (o != null)
                {
                    value = (NetConnectionStatus)int.Parse(o.ToString());
                }
            }
            catch { }

            return value;
        }

        #endregion

        #region public enumerations

        /// <summary>
        /// Members take the implicit values 0 to 14, with Unknown last at 14. Inserting or
        /// reordering members would change how every parsed AdapterTypeID maps.
        /// </summary>
        public enum AdapterType
        {
            Ethernet,
            TokenRing,
            FDDI,
            WAN,
            LocalTalk,
            EthernetDIX,
            ARCNET,
            ARCNET8782,
            ATM,
            Wireless,
            InfraredWireless,
            Bpc,
            CoWan,
            FireWire,
            Unknown
        }

        /// <summary>
        /// Implicitly numbered 0 to 13, with Unknown at 13. The order must stay in step with the
        /// numbers that GetNetConnectionStatus casts.
        /// </summary>
        public enum NetConnectionStatus
        {
            Disconnected,
            Connecting,
            Connected,
            Disconnecting,
            HardwareNotPresent,
            HardwareDisabled,
            HardwareMalfunction,
            MediaDisconnected,
            Authenticating,
            AuthenticationSucceeded,
            AuthenticationFailed,
            InvalidAddress,
            CredentialsRequired,
            Unknown
        }

        #endregion

        #region structures

        public struct NetworkAdapter
        {
            public AdapterType adapterType;
            public string description;
            public string deviceID;
            public string manufacturer;
            public NetConnectionStatus netConnectionStatus;
        }

        #endregion
    }
}
