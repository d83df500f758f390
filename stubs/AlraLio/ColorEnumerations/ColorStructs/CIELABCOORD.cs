// Stand-in for the maker's colour library AlraLio.ColorEnumerations.ColorStructs, which can't be
// had; written from this project's calls.
using System;

namespace AlraLio.ColorEnumerations.ColorStructs
{
    /// <summary>
    /// A CIE 1976 L*a*b* coordinate. A value type, compared by value.
    /// </summary>
    [Serializable]
    public struct CIELABCOORD
    {
        public double L;
        public double a;
        public double b;

        public CIELABCOORD(double dL, double da, double db)
        {
            L = dL;
            a = da;
            b = db;
        }

        public override string ToString()
        {
            return string.Format("L*={0} a*={1} b*={2}", L, a, b);
        }
    }
}
