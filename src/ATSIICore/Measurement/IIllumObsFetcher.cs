using AlraLio.ColorEnumerations;

namespace ATSIICore.Measurement
{
    public interface IIllumObsFetcher
    {
        EIllumObs GetIllumObs();
        EDensityStatus GetDensityStatus();
    }
}
