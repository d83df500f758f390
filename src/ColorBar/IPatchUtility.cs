using ATSIICore;
using AlraLio.ColorEnumerations;
using ATSIICore.Inks;

namespace ColorBar
{
    /// <summary>
    /// Display colors take the paper color, illuminant/observer and density status into account.
    /// </summary>
    public interface IPatchUtility
    {
        /// <summary>
        /// Determines the display color for a specified patch from a colorbar
        /// </summary>
        ColorData GetPatchColorData(Patch patch, InkWellsInterface inkWells, ColorData paperColor, EIllumObs eIllObs, EDensityStatus eDensityStatus);
    }
}
