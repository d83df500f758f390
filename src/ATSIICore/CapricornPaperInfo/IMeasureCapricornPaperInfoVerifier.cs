using AlraLio.ColorEnumerations;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// Tells whether a paper measurement is of the job's paper.
    /// </summary>
    public interface IMeasureCapricornPaperInfoVerifier
    {
        bool IsPaperMeasurementCloseToStandard(TCapricornPaperMeasurement measurement, ColorData standard, EIllumObs illumObs,
            int iMaxDeltaE, double dMaxDensityDifference);
    }
}
