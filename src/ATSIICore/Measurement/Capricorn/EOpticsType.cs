namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// The optics of the connected instrument, with the numbers the instrument reports them as.
    /// </summary>
    public enum EOpticsType
    {
        LEGACY = 1,
        NON_POLARIZED = 2,
        POLARIZED = 3,
        BOTH = 4
    }
}
