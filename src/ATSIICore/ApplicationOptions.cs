using PressInterface;

namespace ATSIICore
{
    /// <summary>
    /// The mode and kind of the running application, set once at start from the configuration
    /// settings and read wherever the code depends on them.
    /// </summary>
    public static class ApplicationOptions
    {
        private static EApplicationMode s_eApplicationMode = EApplicationMode.SPECTRAL_MODE;
        private static bool s_bIsBelrero;
        private static EApplicationType s_eApplicationType = EApplicationType.INTELLITRAX;
        private static bool s_bIsCapricorn;

        public static void SetApplicationMode(EApplicationMode eApplicationMode, bool bIsBelrero,
            EApplicationType eApplicationType, bool bIsCapricorn)
        {
            s_eApplicationMode = eApplicationMode;
            s_bIsBelrero = bIsBelrero;
            s_eApplicationType = eApplicationType;
            s_bIsCapricorn = bIsCapricorn;
        }

        public static EApplicationType ApplicationType
        {
            get { return s_eApplicationType; }
        }

        public static bool IsDensityOnly()
        {
            return s_eApplicationMode == EApplicationMode.DENSITY_MODE;
        }

        public static bool IsBelrero()
        {
            return s_bIsBelrero;
        }

        public static bool IsCapricorn()
        {
            return s_bIsCapricorn;
        }

        /// <summary>
        /// How many ink wells a job on this kind of press can use in all: 16 on one side, 16 a
        /// side on perfecting presses, 12 in all on a perfecting press with reversing.
        /// </summary>
        public static int MaximumNumberOfSupportedInkwells(EPressType ePressType)
        {
            switch (ePressType)
            {
                case EPressType.PRESS_PERFECTING:
                case EPressType.PRESS_SUPER_PERFECTING:
                    return 32;
                case EPressType.PRESS_PERFECTING_REVERSE:
                    return 12;
                default:
                    return 16;
            }
        }
    }
}
