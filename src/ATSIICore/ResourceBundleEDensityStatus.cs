/*
 * Gives the display names of density statuses from the EDensityStatusStrings resources through one
 * shared, lazily created instance. GetString maps each listed status to a fixed resource key by
 * value, so every alias of a value reads the same entry.
 */
using System;
using AlraLio.Localization;
using AlraLio.ColorEnumerations;

namespace ATSIICore
{
    /// <summary>
    /// The display names of the density statuses (EDensityStatusStrings).
    /// </summary>
    public class ResourceBundleEDensityStatus : ResourceBundle, IResourceBundle
    {
        /// <summary>
        /// Created by the first GetResourceBundle call and returned by every later one.
        /// </summary>
        private static ResourceBundleEDensityStatus m_resourceBundle;
        private const string RESX_LOCATION = "ATSIICore.EDensityStatusStrings";

        public static ResourceBundleEDensityStatus GetResourceBundle()
        {
            if (m_resourceBundle == null)
            {
                m_resourceBundle = new ResourceBundleEDensityStatus();
            }
            return m_resourceBundle;
        }

        /// <summary>
        /// The base ResourceBundle looks strings up in the resource set this location names.
        /// </summary>
        protected override String GetResXStringLocation()
        {
            return RESX_LOCATION;
        }

        /// <summary>
        /// The name of a status. The enum has aliases, so the key is chosen by value and not by
        /// ToString, which may give any alias.
        /// </summary>
        public String GetString(EDensityStatus eDensityStatus)
        {
            switch (eDensityStatus)
            {
                case EDensityStatus.STATUS_E: return GetString("STATUS_E");
                case EDensityStatus.STATUS_I: return GetString("STATUS_I");
                case EDensityStatus.STATUS_A: return GetString("STATUS_A");
                case EDensityStatus.STATUS_T: return GetString("STATUS_T");
                // Each key is the member name written out, so an alias sharing this value still
                // reads the STATUS_Ex entry.
                case EDensityStatus.STATUS_Ex: return GetString("STATUS_Ex");
                case EDensityStatus.STATUS_Txp: return GetString("STATUS_Txp");
                case EDensityStatus.STATUS_HIFI: return GetString("STATUS_HIFI");
                case EDensityStatus.STATUS_HEXACHROME: return GetString("STATUS_HEXACHROME");
                case EDensityStatus.SPECTRAL: return GetString("SPECTRAL");
                case EDensityStatus.SPECTRAL_X: return GetString("SPECTRAL_X");
                case EDensityStatus.STATUS_MAX: return GetString("STATUS_MAX");
                // A value outside the listed ones is not looked up: its enum name is returned as
                // it stands, untranslated.
                default: return eDensityStatus.ToString();
            }
        }
    }
}
