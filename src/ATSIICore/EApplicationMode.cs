namespace ATSIICore
{
    /// <summary>
    /// What the edition measures and shows: densities only, spectral data, or spectral data with
    /// ICC profiles. The licence level picks one (8, 16 and 24 in ConfigurationSettings).
    /// </summary>
    public enum EApplicationMode
    {
        DENSITY_MODE,
        SPECTRAL_MODE,
        PROFILE_ICC
    }
}
