/*
 * Provides one shared resource bundle whose strings come from the "ATSIICore.EPressTypeStrings"
 * resources, created on first request and reused afterwards.
 */
using System;
using AlraLio.Localization;

namespace ATSIICore
{
    /// <summary>
    /// A Factory method for the Resource Manager for EPressTypeStrings.
    /// </summary>
    public class ResourceBundleEPressType : ResourceBundle, IResourceBundle
    {
        private static ResourceBundleEPressType m_resourceBundle;
        private const string RESX_LOCATION = "ATSIICore.EPressTypeStrings";
        
        public static ResourceBundleEPressType GetResourceBundle()
        {
            if (m_resourceBundle == null)
            {
                m_resourceBundle = new ResourceBundleEPressType();
            }
            return m_resourceBundle;
        }

        protected override String GetResXStringLocation()
        {
            return RESX_LOCATION;
        }

        /// <summary>
        /// Hides the base member with new, so only calls made through this type reach GetString
        /// here.
        /// </summary>
        public new String GetTranslatedString(String key)
        {
            return GetString(key);
        }

        /// <summary>
        /// Explicit implementation, reachable only through an IResourceBundle reference; forwards
        /// to the base lookup.
        /// </summary>
        bool IResourceBundle.KeyExists(String key)
        {
            return base.KeyExists(key);
        }
    }
}
