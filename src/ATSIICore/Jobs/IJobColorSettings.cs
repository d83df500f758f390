using AlraLio.ColorEnumerations;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// The colour settings a job measures with.
    /// </summary>
    public interface IJobColorSettings
    {
        EIllumObs GetIllumOBS();
    }
}
