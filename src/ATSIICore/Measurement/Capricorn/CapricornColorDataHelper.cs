/*
 * Converts Capricorn paper and spot measurements into ColorData, choosing which density set to use
 * from the optics type. NON_POLARIZED picks the UV-included or plain measured densities, and
 * POLARIZED picks the polarized densities. The final ColorData flag is true only for POLARIZED.
 * Any other optics type throws ApplicationException with the value in the message.
 */
using System;
using System.Runtime.CompilerServices;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using ATSIICore.Measurement;
using AlraLio.Utility;
using ATSIICore.SpotMeasurement;

namespace ATSIICore.Measurement.Capricorn
{
    public class CapricornColorDataHelper : ICapricornColorDataHelper
    {
        public ColorData CreateColorDataFromPaperMeasurement(TCapricornPaperMeasurement measurement, EIllumObs illumObs, EDensityStatus densityStatus, EOpticsType instrumentOpticsType)
        {
            // Both paper branches pass the same PaperUVIncludedRefls spectrum; only the density
            // fields and the final flag differ.
            if (instrumentOpticsType == EOpticsType.NON_POLARIZED)
            {
                return new ColorData(
                    measurement.PaperUVIncludedRefls,
                    measurement.DensityUVIncluded.v,
                    measurement.DensityUVIncluded.c,
                    measurement.DensityUVIncluded.m,
                    measurement.DensityUVIncluded.y,
                    illumObs,
                    densityStatus,
                    false);
            }
            if (instrumentOpticsType == EOpticsType.POLARIZED)
            {
                return new ColorData(
                    measurement.PaperUVIncludedRefls,
                    measurement.DensityPolarized.v,
                    measurement.DensityPolarized.c,
                    measurement.DensityPolarized.m,
                    measurement.DensityPolarized.y,
                    illumObs,
                    densityStatus,
                    true);
            }
            // This is reached only for an optics type that is neither NON_POLARIZED nor POLARIZED.
            throw new ApplicationException(String.Format("Optics Type [{0}] is not supported", instrumentOpticsType));
        }

        public ColorData CreateColorDataFromSpotMeasurement(TCapricornSpotMeasurement spotMeasurement, bool isDensityOnly, EOpticsType opticsType, EDensityStatus densityStatus, global::AlraLio.ColorEnumerations.EIllumObs illumObs)
        {
            ColorData color;

            // There are four cases. The optics type picks MeasuredDensity or
            // MeasuredPolarizedDensity, and isDensityOnly picks the constructor that takes no
            // spectrum and no illumObs.
            if (opticsType == EOpticsType.NON_POLARIZED)
            {
                // In density-only mode the spectrum and the illumObs argument are not passed on,
                // so they have no effect on the result.
                if (isDensityOnly)
                {
                    color = new ColorData(
                        spotMeasurement.MeasuredDensity.v, 
                        spotMeasurement.MeasuredDensity.c, 
                        spotMeasurement.MeasuredDensity.m, 
                        spotMeasurement.MeasuredDensity.y, densityStatus, false);
                }
                else
                {
                    color = new ColorData(
                        spotMeasurement.MeasuredRefls, 
                        spotMeasurement.MeasuredDensity.v, 
                        spotMeasurement.MeasuredDensity.c, 
                        spotMeasurement.MeasuredDensity.m, 
                        spotMeasurement.MeasuredDensity.y, illumObs, densityStatus, false);
                }
            }
            else if (opticsType == EOpticsType.POLARIZED)
            {
                if (isDensityOnly)
                {
                    color =
                        new ColorData(
                            spotMeasurement.MeasuredPolarizedDensity.v,
                            spotMeasurement.MeasuredPolarizedDensity.c,
                            spotMeasurement.MeasuredPolarizedDensity.m,
                            spotMeasurement.MeasuredPolarizedDensity.y, densityStatus, true);
                }
                else
                {
                    // The spectrum here is MeasuredRefls, the same array the non-polarized case
                    // uses; only the densities come from the polarized set.
                    color =
                        new ColorData(
                            spotMeasurement.MeasuredRefls,
                            spotMeasurement.MeasuredPolarizedDensity.v,
                            spotMeasurement.MeasuredPolarizedDensity.c,
                            spotMeasurement.MeasuredPolarizedDensity.m,
                            spotMeasurement.MeasuredPolarizedDensity.y, illumObs, densityStatus, true);
                }
            }
            else
            {
                // The enum value is formatted into the brackets of the message.
                throw new ApplicationException(String.Format("Optics Type [{0}] is not supported", opticsType));
            }
            return color;
        }
    }
}
