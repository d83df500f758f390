// Stand-in for the maker's colour library AlraLio.ColorEnumerations.ColorStructs, which can't be
// had; written from this project's calls.
using System;

namespace AlraLio.ColorEnumerations.ColorStructs
{
    /// <summary>
    /// A CIE 1976 L*C*h coordinate; h in degrees, 0 to 360.
    /// </summary>
    [Serializable]
    public struct CIELCHCOORD
    {
        public double L;
        public double C;
        public double h;
    }
}
