using System;
using AlraLio.Localization;

namespace ATSIICore
{
    /// <summary>
    /// The strings of ATSIICore. Most keys are the English texts themselves, which stand for
    /// themselves where the resources hold no translation.
    /// </summary>
    public class ResourceBundleATSIICore : ResourceBundle, IResourceBundle
    {
        private static ResourceBundleATSIICore m_resourceBundle;
        private const string RESX_LOCATION = "ATSIICore.ATSIICoreStrings";

        public static ResourceBundleATSIICore GetResourceBundle()
        {
            if (m_resourceBundle == null)
            {
                m_resourceBundle = new ResourceBundleATSIICore();
            }
            return m_resourceBundle;
        }

        protected override String GetResXStringLocation()
        {
            return RESX_LOCATION;
        }
    }
}
