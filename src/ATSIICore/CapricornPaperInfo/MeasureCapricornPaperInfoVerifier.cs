using System;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// The measured paper (its UV-included reflectances) is the job's paper when its colour is
    /// within iMaxDeltaE (CIE 1976 delta E) of the job's paper colour, and its visual density
    /// within dMaxDensityDifference of the job paper's.
    /// </summary>
    public class MeasureCapricornPaperInfoVerifier : IMeasureCapricornPaperInfoVerifier
    {
        public bool IsPaperMeasurementCloseToStandard(TCapricornPaperMeasurement measurement, ColorData standard, EIllumObs illumObs,
            int iMaxDeltaE, double dMaxDensityDifference)
        {
            ColorData measured = new ColorData(measurement.PaperUVIncludedRefls, illumObs, standard.GetDensityStatus());
            CIELABCOORD measuredLab = measured.GetLab();
            CIELABCOORD standardLab = standard.GetLab();
            double dDeltaE = Math.Sqrt(Math.Pow(measuredLab.L - standardLab.L, 2) + Math.Pow(measuredLab.a - standardLab.a, 2)
                + Math.Pow(measuredLab.b - standardLab.b, 2));
            return dDeltaE <= iMaxDeltaE
                && Math.Abs(measured.GetDensity().v - standard.GetDensity().v) <= dMaxDensityDifference;
        }
    }
}
