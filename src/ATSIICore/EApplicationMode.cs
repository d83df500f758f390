namespace ATSIICore
{
    /// <summary>
    /// What the application measures and shows: densities only, spectral data, or spectral data
    /// with ICC profiling.
    /// </summary>
    public enum EApplicationMode
    {
        DENSITY_MODE,
        SPECTRAL_MODE,
        PROFILE_ICC
    }
}
