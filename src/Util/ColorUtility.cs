using System;
using System.Drawing;
using ATSIICore;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.ColorMath;

namespace Util
{
    /// <summary>
    /// Screen colours for ColorData, and the check of a reflectance spectrum (the static
    /// counterpart of IColorUtility).
    /// </summary>
    public static class ColorUtility
    {
        /// <summary>
        /// Bradford cone response matrix and its inverse.
        /// </summary>
        private static readonly double[,] BRADFORD = { { 0.8951, 0.2664, -0.1614 }, { -0.7502, 1.7135, 0.0367 }, { 0.0389, -0.0685, 1.0296 } };
        private static readonly double[,] BRADFORD_INVERSE = { { 0.9869929, -0.1470543, 0.1599627 }, { 0.4323053, 0.5183603, 0.0492912 }, { -0.0085287, 0.0400428, 0.9684867 } };
        /// <summary>
        /// XYZ (D65) to linear sRGB, and the D65 white (Y = 1).
        /// </summary>
        private static readonly double[,] XYZ_TO_SRGB = { { 3.2404542, -1.5371385, -0.4985314 }, { -0.9692660, 1.8760108, 0.0415560 }, { 0.0556434, -0.2040259, 1.0572252 } };
        private static readonly double[] D65_WHITE = { 0.95047, 1.0, 1.08883 };

        /// <summary>
        /// A reflectance spectrum can be used when it has 31 values and is not all zero (an
        /// empty measurement).
        /// </summary>
        public static bool HasValidReflectanceData(double[] darrRefls)
        {
            if (darrRefls == null || darrRefls.Length != ColorLib.NUM_WAVELENGTHS)
            {
                return false;
            }
            foreach (double d in darrRefls)
            {
                if (d != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The screen colour of a ColorData: from its Lab, or, with densities only, the gray of
        /// its visual density.
        /// </summary>
        public static Color GetDisplayColor(ColorData colorData)
        {
            if (colorData.IsLabAvailable())
            {
                return GetDisplayColor(colorData.GetLab(), colorData.GetIllumOBS());
            }
            double dReflectance = Math.Pow(10, -colorData.GetDensity(EDensityResponse.EDensityResponse_Visual));
            int iGray = ToByte(Gamma(dReflectance));
            return Color.FromArgb(iGray, iGray, iGray);
        }

        /// <summary>
        /// The sRGB colour of a Lab coordinate: XYZ under the illuminant of illumObs, adapted to
        /// D65 (Bradford), clipped to the sRGB gamut.
        /// </summary>
        public static Color GetDisplayColor(CIELABCOORD lab, EIllumObs illumObs)
        {
            double[][] weights = ColorLib.GetXYZWeights(illumObs);
            double[] white = ColorLib.WhitePoint(weights);
            double[] relative = ColorLib.LabToRelativeXYZ(lab);
            double[] xyz = new double[3];
            double[] whiteCone = Multiply(BRADFORD, new double[] { white[0] / 100, white[1] / 100, white[2] / 100 });
            double[] d65Cone = Multiply(BRADFORD, D65_WHITE);
            for (int c = 0; c < 3; c++)
            {
                xyz[c] = relative[c] * white[c] / 100;
            }
            double[] cone = Multiply(BRADFORD, xyz);
            for (int c = 0; c < 3; c++)
            {
                cone[c] *= d65Cone[c] / whiteCone[c];
            }
            double[] rgb = Multiply(XYZ_TO_SRGB, Multiply(BRADFORD_INVERSE, cone));
            return Color.FromArgb(ToByte(Gamma(rgb[0])), ToByte(Gamma(rgb[1])), ToByte(Gamma(rgb[2])));
        }

        private static double[] Multiply(double[,] m, double[] v)
        {
            double[] result = new double[3];
            for (int r = 0; r < 3; r++)
            {
                result[r] = m[r, 0] * v[0] + m[r, 1] * v[1] + m[r, 2] * v[2];
            }
            return result;
        }

        /// <summary>
        /// The sRGB transfer curve.
        /// </summary>
        private static double Gamma(double dLinear)
        {
            return dLinear <= 0.0031308 ? 12.92 * dLinear : 1.055 * Math.Pow(dLinear, 1 / 2.4) - 0.055;
        }

        private static int ToByte(double d)
        {
            return (int)Math.Round(Math.Max(0, Math.Min(1, d)) * 255);
        }
    }
}
