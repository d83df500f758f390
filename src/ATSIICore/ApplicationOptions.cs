using PressInterface;

namespace ATSIICore
{
    /// <summary>
    /// The running program's edition and mode, for code that is handed no configuration settings.
    /// The start sets them from the configuration settings; until then they hold the lowest mode,
    /// density only, without Belrero or Capricorn.
    /// </summary>
    public static class ApplicationOptions
    {
        private static EApplicationMode s_applicationMode = EApplicationMode.DENSITY_MODE;
        private static bool s_bBelrero;
        private static EApplicationType s_applicationType = EApplicationType.NOT_SET;
        private static bool s_bCapricorn;

        public static EApplicationType ApplicationType
        {
            get
            {
                return s_applicationType;
            }
        }

        public static void SetApplicationMode(EApplicationMode applicationMode, bool bBelrero,
            EApplicationType applicationType, bool bCapricorn)
        {
            s_applicationMode = applicationMode;
            s_bBelrero = bBelrero;
            s_applicationType = applicationType;
            s_bCapricorn = bCapricorn;
        }

        public static bool IsBelrero()
        {
            return s_bBelrero;
        }

        public static bool IsCapricorn()
        {
            return s_bCapricorn;
        }

        public static bool IsDensityOnly()
        {
            return s_applicationMode == EApplicationMode.DENSITY_MODE;
        }

        /// <summary>
        /// How many ink wells a job on this kind of press can use in all: 16 on a press that prints
        /// one side, 16 a side on the presses that print both.
        /// </summary>
        public static int MaximumNumberOfSupportedInkwells(EPressType ePressType)
        {
            switch (ePressType)
            {
                case EPressType.PRESS_PERFECTING:
                case EPressType.PRESS_SUPER_PERFECTING:
                case EPressType.PRESS_PERFECTING_REVERSE:
                    return 32;
                default:
                    return 16;
            }
        }
    }
}
