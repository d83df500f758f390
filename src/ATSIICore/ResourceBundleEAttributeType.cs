using System;
using AlraLio.Localization;

namespace ATSIICore
{
    /// <summary>
    /// The names of the colour attributes as the user reads them, from EAttributeTypeStrings.
    /// </summary>
    public class ResourceBundleEAttributeType : ResourceBundle, IResourceBundle
    {
        private static ResourceBundleEAttributeType m_resourceBundle;
        private const string RESX_LOCATION = "ATSIICore.EAttributeTypeStrings";

        public static ResourceBundleEAttributeType GetResourceBundle()
        {
            if (m_resourceBundle == null)
            {
                m_resourceBundle = new ResourceBundleEAttributeType();
            }
            return m_resourceBundle;
        }

        /// <summary>
        /// Looks up the enum member's name as the resource key.
        /// </summary>
        public string GetString(EAttributeType eAttr)
        {
            return GetString(eAttr.ToString());
        }

        protected override String GetResXStringLocation()
        {
            return RESX_LOCATION;
        }
    }
}
