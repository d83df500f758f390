// Stand-in for the maker's colour library AlraLio.ColorEnumerations.ColorStructs, which can't be
// had; written from this project's calls.
using System;
using System.Runtime.InteropServices;

namespace AlraLio.ColorEnumerations.ColorStructs
{
    /// <summary>
    /// The densities of one colour: visual, cyan (red filter), magenta (green filter), yellow
    /// (blue filter), then the red, green, blue and two extra channels of the high-fidelity
    /// statuses. Nine doubles in this order, because instrument records embed it.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DENSITYSTRUCT
    {
        public double v;
        public double c;
        public double m;
        public double y;
        public double r;
        public double g;
        public double b;
        public double h1;
        public double h2;

        public DENSITYSTRUCT(double dv, double dc, double dm, double dy, double dr, double dg, double db, double dh1, double dh2)
        {
            v = dv;
            c = dc;
            m = dm;
            y = dy;
            r = dr;
            g = dg;
            b = db;
            h1 = dh1;
            h2 = dh2;
        }
    }
}
