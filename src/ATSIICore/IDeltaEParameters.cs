namespace ATSIICore
{
    /// <summary>
    /// The job's delta-E formula and the lightness and chroma weights of each formula.
    /// </summary>
    public interface IDeltaEParameters
    {
        EDeltaECalculation GetDefaultDeltaECalculation();
        double GetLDeltaECMC();
        double GetCDeltaECMC();
        double GetLDeltaECIE94();
        double GetCDeltaECIE94();
        double GetLDeltaECIE2000();
        double GetCDeltaECIE2000();
    }
}
