// Stand-in for the maker's colour library AlraLio.ColorEnumerations, which can't be had; written
// from this project's calls.
namespace AlraLio.ColorEnumerations
{
    /// <summary>
    /// The delta-E formula ColorLib.CalculateDE uses. LABCH is the plain CIE 1976 distance in
    /// L*a*b* (the same as in L*C*h*). The values
    /// are those of ATSIICore.EDeltaECalculation, which the callers cast to it.
    /// </summary>
    public enum EDEType
    {
        LABCH = 0,
        CIE_94 = 1,
        CMC = 2,
        CIE_2000 = 3
    }
}
