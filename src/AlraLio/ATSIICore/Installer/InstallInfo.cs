using ATSIICore;
using Microsoft.Win32;

namespace AlraLio.ATSIICore.Installer
{
    /// <summary>
    /// What the installer recorded for an edition: the AUI level it installed, under the edition's
    /// key in the local machine's registry. Without that key or value AUIVersion is null.
    /// </summary>
    public class InstallInfo
    {
        private const string INSTALL_KEY = @"Software\AlraLio\";
        private const string AUI_VERSION_VALUE = "AUIVersion";

        private EApplicationType m_applicationType;

        public InstallInfo(EApplicationType applicationType)
        {
            m_applicationType = applicationType;
        }

        public string AUIVersion
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(INSTALL_KEY + m_applicationType))
                {
                    return key == null ? null : System.Convert.ToString(key.GetValue(AUI_VERSION_VALUE));
                }
            }
        }
    }
}
