/*
 * Runs a Win32_VideoController WMI query in the constructor, keeps the resulting collection, and
 * answers single-property requests through GetVideoControllerValue. That method maps a
 * VideoControllerValue member to one private getter. Each getter enumerates the stored collection,
 * reads its property from the first controller only and stops, so values for any further
 * controllers are never returned. Any failure gives string.Empty, and the collection is enumerated
 * again on every request instead of being copied.
 */
using System.Management;

namespace PortalControlLibrary
{
    public class VideoControllerInfo
    {
        #region private fields

        /// <summary>
        /// Stays null when the constructor's query throws. Every getter then throws inside its
        /// foreach, and its catch returns string.Empty.
        /// </summary>
        ManagementObjectCollection m_objectCollection;
        private readonly string query = "SELECT * FROM Win32_VideoController";

        #endregion

        #region constructor

        /// <summary>
        /// Only the search runs here; properties are read later, by the getters.
        /// </summary>
        public VideoControllerInfo()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                m_objectCollection = searcher.Get();
            }
            catch { }
        }

        #endregion

        #region public values

        /// <summary>
        /// Each member names one property that GetVideoControllerValue can read. A new member also
        /// needs a matching case there, or requests for it fall through to the default branch.
        /// </summary>
        public enum VideoControllerValue
        {
            AdapterCompatibility,
            AdapterDACType,
            AdapterRAM,
            Caption,
            Description,
            InstalledDisplayDrivers,
            Name,
            VideoModeDescription,
            VideoProcessor
        }

        #endregion

        #region public methods

        /// <summary>
        /// Dispatches on the requested member and returns that getter's string. The default branch
        /// is reached only by a value outside the declared members, for example
        /// (VideoControllerValue)42, and returns "Not implemented".
        /// </summary>
        public string GetVideoControllerValue(VideoControllerValue videoControllerValue)
        {
            string value = string.Empty;

            switch (videoControllerValue)
            {
                case VideoControllerValue.AdapterCompatibility:
                    {
                        value = GetAdapterCompatibility();
                        break;
                    };
                case VideoControllerValue.AdapterDACType:
                    {
                        value = GetAdapterDACType();
                        break;
                    }
                case VideoControllerValue.AdapterRAM:
                    {
                        value = GetAdapterRAM();
                        break;
                    }
                case VideoControllerValue.Caption:
                    {
                        value = GetCaption();
                        break;
                    }
                case VideoControllerValue.Description:
                    {
                        value = GetDescription();
                        break;
                    }
                case VideoControllerValue.InstalledDisplayDrivers:
                    {
                        value = GetInstalledDisplayDrivers();
                        break;
                    }
                case VideoControllerValue.Name:
                    {
                        value = GetName();
                        break;
                    }
                case VideoControllerValue.VideoModeDescription:
                    {
                        value = GetVideoModeDescription();
                        break;
                    }
                case VideoControllerValue.VideoProcessor:
                    {
                        value = GetVideoProcessor();
                        break;
                    }
                default:
                    {
                        value = "Not implemented";
                        break;
                    }
            }

            return value;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Reads from the first controller in the collection and then breaks, so on a machine with
        /// two adapters only the first one's value comes back. An empty collection leaves
        /// string.Empty. The other getters below share this shape.
        /// </summary>
        private string GetAdapterCompatibility()
        {
            string value = string.Empty;
            try
            {
                foreach (ManagementObject strCurr in m_objectCollection)
                {
                    value = strCurr["AdapterCompatibility"].ToString();
                    break;
                }
            }
            catch { }

            return value;
        }

        private string GetAdapterDACType()
        {
            string value = string.Empty;
            try
            {
                foreach (ManagementObject strCurr in m_objectCollection)
                {
                    value = strCurr["AdapterDACType"].ToString();
                    break;
                }
            }
            catch { }

            return value;
        }

        /// <summary>
        /// Parses AdapterRAM as uint before the conversion. If parsing throws, value keeps the raw
        /// text read on the line above, and a null property yields string.Empty.
        /// </summary>
        private string GetAdapterRAM()
        {
            string value = string.Empty;
            try
            {
                foreach (ManagementObject strCurr in m_objectCollection)
                {
                    value = strCurr["AdapterRAM"].ToString();
                    uint v1 = uint.Parse(value);
                    value = Conversion.ConvertBytestoMB(v1);
                    break;
                }
            }
            catch { }

            return value;
        }

        private string GetCaption()
        {
            string value = string.Empty;
            try
            {
                foreach (ManagementObject strCurr in m_objectCollection)
                {
                    value = strCurr["Caption"].ToString();
                    break;
                }
            }
            catch { }

            return value;
        }

        /// <summary>
        /// A null Description makes ToString throw, and the catch then returns string.Empty.
        /// </summary>
        private string GetDescription()
        {
            string value = string.Empty;
            try
            {
                foreach (ManagementObject strCurr in m_objectCollection)
                {
                    value = strCurr["Description"].ToString();
                    if (value == null)
                    {
                        value = string.Empty;
                        break;
                    }
                    break;
                }
            }
            catch { }

            return value;
        }

        /// <summary>
        /// Returns the property value's ToString text unchanged, with no further formatting.
        /// </summary>
        private string GetInstalledDisplayDrivers()
        {
            string value = string.Empty;
            try
            {
                foreach (ManagementObject strCurr in m_objectCollection)
                {
                    value = strCurr["InstalledDisplayDrivers"].ToString();
                    break;
                }
            }
            catch { }

            return value;
        }

        private string GetName()
        {
            string value = string.Empty;
            try
            {
                foreach (ManagementObject strCurr in m_objectCollection)
                {
                    value = strCurr["Name"].ToString();
                    break;
                }
            }
            catch { }

            return value;
        }

        private string GetVideoModeDescription()
        {
            string value = string.Empty;
            try
            {
                foreach (ManagementObject strCurr in m_objectCollection)
                {
                    value = strCurr["VideoModeDescription"].ToString();
                    break;
                }
            }
            catch { }

            return value;
        }

        private string GetVideoProcessor()
        {
            string value = string.Empty;
            try
            {
                foreach (ManagementObject strCurr in m_objectCollection)
                {
                    value = strCurr["VideoProcessor"].ToString();
                    break;
                }
            }
            catch { }

            return value;
        }

        #endregion
    }
}
