using AlraLio.ATSIICore.Installer;
using AlraLio.Utility.AUI;

namespace ATSIICore
{
    /// <summary>
    /// Creates a static instance of the configuration settings object.
    /// </summary>
    public class ConfigurationSettingsFactory
    {
        /// <summary>
        /// This is cached for the process lifetime, so the application type given on the first call
        /// decides the settings, and later arguments are ignored.
        /// </summary>
        private static IConfigurationSettings _settings;

        /// <summary>
        /// Returns the singleton instance of the configuration settings.
        /// </summary>
        /// <returns></returns>
        public static IConfigurationSettings GetConfigurationSettings(EApplicationType applicationType)
        {
            // There is no locking here, so two threads making the first call together may each
            // build settings; the last assignment wins.
            if (_settings == null)
            {
                ConfigurationSettings settings = new ConfigurationSettings();
                AUIUtility utility = new AUIUtility(new BelreroApplicationLevel(), applicationType);
                // Belrero installs take their level from the Belrero level source and skip the
                // install and licence lookup entirely.
                if (utility.IsBelreroApplication())
                {
                    settings.Configure(utility.GetBelreroApplicationLevel(), applicationType);
                }
                else
                {
                    InstallInfo installInfo = new InstallInfo(applicationType);
                    IAUIInfo installInfoAUI  = new AUIInfoFactory().GetAUIInfo(installInfo, utility);

                    // Take the display level from the registry rather than from the WMI data as there have been scenarios
                    // in the field where the Wmi is returning display levels no newer than IntelliTrax/EasyTrax 5.0 which
                    // is not correct.  
                    if (installInfoAUI.LicenseStatus != ELicenseStatus.Unavailable)
                    {
                        // Convert.ToInt32 throws if the stored AUI version is not numeric text.
                        settings.Configure(System.Convert.ToInt32(installInfo.AUIVersion), applicationType);
                    }
                    else
                    {
                        // This WMI level is used only when no licence status is available, as the
                        // fallback to the registry value.
                        settings.Configure(installInfoAUI.AppLevel, applicationType);
                    }
                }

                SetConfigurationSettings(settings);
            }
            return _settings;
        }

        /// <summary>
        /// Allows clients to set the configuration settings data.  This is useful
        /// for unit testing so that a singleton of the configuration settings can
        /// be set to a known state.
        /// </summary>
        /// <param name="settings"></param>
        public static void SetConfigurationSettings(IConfigurationSettings settings)
        {
            // Passing null clears the cache, so the next GetConfigurationSettings call builds the
            // settings again from the install data.
            _settings = settings;
        }

        /// <summary>
        /// Sets the configuration settings to a mock configuration settings.
        /// </summary>
        public static void SetMockConfigurationSettings()
        {
            SetConfigurationSettings(new MockConfigurationSettings());
        }
    }
}
