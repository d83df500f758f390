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
    }
}
