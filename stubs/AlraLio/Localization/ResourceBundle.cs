// Stand-in for the maker's localization library AlraLio.Localization, which can't be had; written
// from this project's calls.
using System.Globalization;
using System.Resources;

namespace AlraLio.Localization
{
    /// <summary>
    /// Strings from the embedded .resources file that a subclass names, in the culture that
    /// CultureManager sets. A key without a string, or a bundle without its file, gives back the key.
    /// </summary>
    public abstract class ResourceBundle
    {
        private ResourceManager m_resourceManager;

        protected abstract string GetResXStringLocation();

        private ResourceManager GetResourceManager()
        {
            if (m_resourceManager == null)
            {
                string location = GetResXStringLocation();
                if (GetType().Assembly.GetManifestResourceInfo(location + ".resources") != null)
                {
                    m_resourceManager = new ResourceManager(location, GetType().Assembly);
                }
            }
            return m_resourceManager;
        }

        public string GetString(string key)
        {
            return GetStringOrNull(key) ?? key;
        }

        public string GetTranslatedString(string key)
        {
            return GetString(key);
        }

        public bool KeyExists(string key)
        {
            return GetStringOrNull(key) != null;
        }

        private string GetStringOrNull(string key)
        {
            ResourceManager manager = GetResourceManager();
            return manager == null ? null : manager.GetString(key, CultureManager.Culture);
        }
    }
}
