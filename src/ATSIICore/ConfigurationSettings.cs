namespace ATSIICore
{
    /// <summary>
    /// The features that a licence level gives an edition. The level is a set of bits: 8, 16 and
    /// 24 pick density, spectral or ICC profile mode; 32 marks a Belrero application; 2 turns
    /// measurement off and 4 turns MIF off; 1 turns G7 and ISO on for EasyTrax (IntelliTrax always
    /// has them).
    /// </summary>
    public class ConfigurationSettings : IConfigurationSettings
    {
        private const int LEVEL_G7_ISO = 1;
        private const int LEVEL_NO_MEASUREMENT = 2;
        private const int LEVEL_NO_MIF = 4;
        private const int LEVEL_DENSITY = 8;
        private const int LEVEL_SPECTRAL = 16;
        private const int LEVEL_PROFILE_ICC = LEVEL_DENSITY | LEVEL_SPECTRAL;
        private const int LEVEL_BELRERO = 32;

        private int m_iLevel;
        private EApplicationType m_applicationType;

        /// <summary>
        /// Takes the licence level and the edition; a later call replaces what an earlier one set.
        /// </summary>
        public void Configure(int iLevel, EApplicationType applicationType)
        {
            m_iLevel = iLevel;
            m_applicationType = applicationType;
        }

        #region IConfigurationSettings Members

        /// <summary>
        /// A level without a mode bit gets the lowest mode, density.
        /// </summary>
        public EApplicationMode GetApplicationMode()
        {
            switch (m_iLevel & LEVEL_PROFILE_ICC)
            {
                case LEVEL_PROFILE_ICC:
                    return EApplicationMode.PROFILE_ICC;
                case LEVEL_SPECTRAL:
                    return EApplicationMode.SPECTRAL_MODE;
                default:
                    return EApplicationMode.DENSITY_MODE;
            }
        }

        public bool IsBelreroApplication()
        {
            return (m_iLevel & LEVEL_BELRERO) != 0;
        }

        /// <summary>
        /// No level bit selects the Capricorn instrument: the instrument settings do
        /// (InstrumentOptions.GetIsCapricornMode).
        /// </summary>
        public bool IsCapricornDevice()
        {
            return false;
        }

        public bool MeasurementAvailable()
        {
            return (m_iLevel & LEVEL_NO_MEASUREMENT) == 0;
        }

        public bool IsMIFEnabled()
        {
            return (m_iLevel & LEVEL_NO_MIF) == 0;
        }

        public bool IsDensityOnly()
        {
            return GetApplicationMode() == EApplicationMode.DENSITY_MODE;
        }

        public bool IsG7Enabled()
        {
            return m_applicationType == EApplicationType.INTELLITRAX || (m_iLevel & LEVEL_G7_ISO) != 0;
        }

        public bool IsISOEnabled()
        {
            return IsG7Enabled();
        }

        #endregion
    }
}
