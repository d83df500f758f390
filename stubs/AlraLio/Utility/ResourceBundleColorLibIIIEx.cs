// Stand-in for the strings of the maker's colour library extensions (AlraLio.Utility), which can't
// be had; written from this project's calls. Its keys are English texts, which stand for
// themselves while no resources hold a translation.
using System;
using AlraLio.Localization;

namespace AlraLio.Utility
{
    /// <summary>
    /// The strings of ColorLibIIIEx and ColorData.
    /// </summary>
    public class ResourceBundleColorLibIIIEx : ResourceBundle, IResourceBundle
    {
        private static ResourceBundleColorLibIIIEx m_resourceBundle;
        private const string RESX_LOCATION = "AlraLio.Utility.ColorLibIIIExStrings";

        public static ResourceBundleColorLibIIIEx GetResourceBundleColorLibIIIEx()
        {
            if (m_resourceBundle == null)
            {
                m_resourceBundle = new ResourceBundleColorLibIIIEx();
            }
            return m_resourceBundle;
        }

        protected override String GetResXStringLocation()
        {
            return RESX_LOCATION;
        }
    }
}
