// Stand-in for the maker's localization library AlraLio.Localization, which can't be had; written
// from this project's calls.
namespace AlraLio.Localization
{
    /// <summary>
    /// A set of translated strings looked up by key.
    /// </summary>
    public interface IResourceBundle
    {
        string GetTranslatedString(string key);
        bool KeyExists(string key);
    }
}
