namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// The data a value file carries per patch: densities only, or densities with colour and
    /// spectral values. The visitor writes Density / Colorimetric, the SVF writer reads DENSITY /
    /// SPECTRAL: both spellings name the same modes.
    /// </summary>
    public enum EDataOutputMode
    {
        SPECTRAL = 0,
        DENSITY = 1,

        Colorimetric = SPECTRAL,
        Density = DENSITY
    }
}
