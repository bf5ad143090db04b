// Stand-in for the maker's licence manager; not the real library. It always refuses: no key,
// file, setting or date makes it accept.
using System;
using System.Windows.Forms;

namespace Valvobex.Cronos.LicenseManager
{
    public interface ILicenseManager
    {
        T CheckLicense<T>(string module);
        T CheckLicense<T>(string module, bool silent);
        void ShowLicenseViewer();
    }

    public class LicenseManagerException : Exception
    {
        public LicenseManagerException(string message) : base(message) { }
    }

    public class LicenseManagerLockedException : LicenseManagerException
    {
        public LicenseManagerLockedException(string message) : base(message) { }
    }

    public class LicenseManagerActivationAbortedException : LicenseManagerException
    {
        public LicenseManagerActivationAbortedException(string message) : base(message) { }
    }

    public class LicenseManager : ILicenseManager
    {
        public LicenseManager() { }

        public LicenseManager(string licenseFile) { }

        /// <summary>No module is licensed here.</summary>
        public T CheckLicense<T>(string module)
        {
            throw new LicenseManagerException("MODULE_NOT_FOUND");
        }

        /// <summary>No module is licensed here: the answer is false.</summary>
        public T CheckLicense<T>(string module, bool silent)
        {
            return default(T);
        }

        public void ShowLicenseViewer()
        {
            MessageBox.Show("No licence is present.", "Licence");
        }
    }
}
