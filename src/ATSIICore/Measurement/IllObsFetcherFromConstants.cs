/*
 * Supplies the illuminant/observer and density status from fixed ATSIIConstants values, so each
 * call returns the same settings.
 */
using ATSIICore.SpotMeasurement;
using AlraLio.ColorEnumerations;

namespace ATSIICore.Measurement
{
    public class IllObsFetcherFromConstants : IIllumObsFetcher
    {
        public EIllumObs GetIllumObs()
        {
            return ATSIIConstants.ILLUMOBS;
        }

        public EDensityStatus GetDensityStatus()
        {
            return ATSIIConstants.EDENSITYSTATUS;
        }
    }
}
