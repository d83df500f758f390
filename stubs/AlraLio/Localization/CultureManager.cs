// Stand-in for the maker's localization library AlraLio.Localization, which can't be had; written
// from this project's calls.
using System.Globalization;
using System.Threading;

namespace AlraLio.Localization
{
    /// <summary>
    /// The culture that the program's strings and numbers are shown in.
    /// </summary>
    public static class CultureManager
    {
        private static CultureInfo m_culture = CultureInfo.CurrentUICulture;

        public static CultureInfo Culture
        {
            get { return m_culture; }
        }

        public static void SetCurrentCulture(CultureInfo culture)
        {
            m_culture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
