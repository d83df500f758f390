namespace ATSIICore
{
	/// <summary>
	/// Configuration settings that can be used for unit-testing.
	/// </summary>
	internal class MockConfigurationSettings : IConfigurationSettings
	{
        #region IConfigurationSettings Members

        /// <summary>
        /// These fixed answers turn every feature on (profile mode, measurement, MIF, G7 and ISO)
        /// and report a non-Belrero, non-Capricorn, non-density-only setup, so code under test
        /// sees the fullest feature set.
        /// </summary>
        public ATSIICore.EApplicationMode GetApplicationMode()
        {
            return EApplicationMode.PROFILE_ICC;
        }

        public bool IsBelreroApplication()
        {
            return false;
        }

        public bool IsCapricornDevice()
        {
            return false;
        }

        public bool MeasurementAvailable()
        {
            return true;
        }

        public bool IsMIFEnabled()
        {
            return true;
        }

        public bool IsDensityOnly()
        {
            return false;
        }

        public bool IsG7Enabled()
        {
            return true;
        }

        public bool IsISOEnabled()
        {
            return true;
        }

        #endregion
    }
}
