using AlraLio.ColorEnumerations;

namespace ATSIICore
{
    /// <summary>
    /// Something that can tell which density status is currently in use.
    /// </summary>
    public interface IDensityStatusContainer
    {
        EDensityStatus GetCurrentDensityStatus();
    }
}
