using AlraLio.Utility.Application;
using Microsoft.Win32;

namespace ATSIICore
{
	/// <summary>
	/// This returns the appropriate application level for this user.
	/// </summary>
	public class BelreroApplicationLevel : ApplicationLevel
	{
        private const string BELRERO_KEY = @"Software\Microsoft\Display";
		private const string BELRERO_APPLICATION_LEVEL_VALUE = "K";
		
		/// <summary>
		/// The value is cached per process in static fields, so the registry is read only once.
		/// Later registry changes are not seen.
		/// </summary>
		private static bool _sGotApplicationLevel = false;
		private static int _sApplicationLevel;

        private const int DEFAULT_APPLICATION_LEVEL = -1;

		public virtual int GetBelreroApplicationLevel()
		{
			if (! _sGotApplicationLevel)
			{
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(BELRERO_KEY))
                {
                    if (key != null)
                    {
                        // When the value is missing, it defaults to -1. A stored value that cannot
                        // be converted to an int makes Convert.ToInt32 throw, and the result is
                        // not cached.
                        _sApplicationLevel = System.Convert.ToInt32(key.GetValue(
                            BELRERO_APPLICATION_LEVEL_VALUE, DEFAULT_APPLICATION_LEVEL));
                    }
                    else
                    {
                        // A missing key gives the same -1 as a missing value.
                        _sApplicationLevel = DEFAULT_APPLICATION_LEVEL;
                    }
                    _sGotApplicationLevel = true;
                }
			}
			return _sApplicationLevel;
		}
	}
}
