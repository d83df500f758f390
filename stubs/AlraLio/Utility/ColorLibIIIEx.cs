// Stand-in for the maker's colour library extensions (AlraLio.Utility), which can't be had; written
// from this project's calls. Lab to reflectance uses Burns' least log slope squared (LLSS)
// reconstruction: the smoothest positive spectrum with the given colour.
using System;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using ATSIICore;

namespace AlraLio.Utility
{
    /// <summary>
    /// Estimates on ColorData: a spectrum for a Lab coordinate, and which density response
    /// measures a colour.
    /// </summary>
    public static class ColorLibIIIEx
    {
        /// <summary>
        /// Neutral when the cyan, magenta and yellow densities lie within this of each other.
        /// </summary>
        public const double NEUTRAL_DENSITY_SPREAD = 0.08;

        private const int MAX_ITERATIONS = 100;

        /// <summary>
        /// The response a colour is measured by: the filter with the highest density, or visual
        /// when the three densities are about equal (a gray or the paper). A colour without
        /// density gets none.
        /// </summary>
        public static EDensityResponse DetermineDensityResponse(ColorData colorData)
        {
            if (colorData == null || !colorData.IsDensityAvailable())
            {
                return EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED;
            }
            double dCyan = colorData.GetDensity(EDensityResponse.EDensityResponse_Cyan);
            double dMagenta = colorData.GetDensity(EDensityResponse.EDensityResponse_Magenta);
            double dYellow = colorData.GetDensity(EDensityResponse.EDensityResponse_Yellow);
            double dMax = Math.Max(dCyan, Math.Max(dMagenta, dYellow));
            double dMin = Math.Min(dCyan, Math.Min(dMagenta, dYellow));
            if (dMax - dMin <= NEUTRAL_DENSITY_SPREAD)
            {
                return EDensityResponse.EDensityResponse_Visual;
            }
            if (dMax == dCyan)
            {
                return EDensityResponse.EDensityResponse_Cyan;
            }
            return dMax == dMagenta ? EDensityResponse.EDensityResponse_Magenta : EDensityResponse.EDensityResponse_Yellow;
        }

        /// <summary>
        /// A reflectance spectrum (31 values, percent) with the given Lab under illumObs: of all
        /// positive spectra with that colour, the one whose logarithm changes least from one
        /// wavelength to the next. Newton's method on the Lagrange conditions.
        /// </summary>
        public static double[] LabToRefl(CIELABCOORD lab, EIllumObs illumObs)
        {
            const int n = ColorMath.ColorLib.NUM_WAVELENGTHS;
            double[][] weights = ColorMath.ColorLib.GetXYZWeights(illumObs);
            double[] white = ColorMath.ColorLib.WhitePoint(weights);
            double[] relative = ColorMath.ColorLib.LabToRelativeXYZ(lab);
            double[] target = new double[3];
            for (int c = 0; c < 3; c++)
            {
                target[c] = relative[c] * white[c];
            }

            // z = ln R, starting from the flat spectrum with the right Y.
            double[] z = new double[n];
            double[] lambda = new double[3];
            for (int i = 0; i < n; i++)
            {
                z[i] = Math.Log(Math.Max(target[1], 0.01));
            }
            for (int iIteration = 0; iIteration < MAX_ITERATIONS; iIteration++)
            {
                double[] refls = Exp(z);
                double[,] h = new double[n + 3, n + 3];
                double[] rhs = new double[n + 3];
                for (int i = 0; i < n; i++)
                {
                    // 2 D'D z for the first differences D: (z[i]-z[i-1]) - (z[i+1]-z[i]), doubled.
                    double dSlope = 0;
                    if (i > 0)
                    {
                        dSlope += z[i] - z[i - 1];
                        h[i, i] += 2;
                        h[i, i - 1] -= 2;
                    }
                    if (i < n - 1)
                    {
                        dSlope += z[i] - z[i + 1];
                        h[i, i] += 2;
                        h[i, i + 1] -= 2;
                    }
                    double dLambdaWeight = 0;
                    for (int c = 0; c < 3; c++)
                    {
                        double dJ = weights[c][i] * refls[i];
                        dLambdaWeight += lambda[c] * dJ;
                        h[i, n + c] = dJ;
                        h[n + c, i] = dJ;
                    }
                    h[i, i] += dLambdaWeight;
                    rhs[i] = -(2 * dSlope + dLambdaWeight);
                }
                double[] xyz = ColorMath.ColorLib.ReflToXYZ(refls, weights);
                for (int c = 0; c < 3; c++)
                {
                    rhs[n + c] = target[c] - xyz[c];
                }
                double[] step = Solve(h, rhs);
                double dLargest = 0;
                for (int i = 0; i < n; i++)
                {
                    dLargest = Math.Max(dLargest, Math.Abs(step[i]));
                }
                // A colour no positive spectrum reaches (far outside the gamut) ends the search
                // at the closest spectrum found so far.
                if (double.IsNaN(dLargest) || double.IsInfinity(dLargest))
                {
                    break;
                }
                // Steps of more than e^1 per iteration are cut back, so far colours converge.
                double dScale = dLargest > 1 ? 1 / dLargest : 1;
                for (int i = 0; i < n; i++)
                {
                    z[i] += dScale * step[i];
                }
                for (int c = 0; c < 3; c++)
                {
                    lambda[c] += dScale * step[n + c];
                }
                if (dLargest < 1e-12)
                {
                    break;
                }
            }
            return Exp(z);
        }

        private static double[] Exp(double[] z)
        {
            double[] result = new double[z.Length];
            for (int i = 0; i < z.Length; i++)
            {
                result[i] = Math.Exp(z[i]);
            }
            return result;
        }

        /// <summary>
        /// Gaussian elimination with partial pivoting; a is overwritten.
        /// </summary>
        private static double[] Solve(double[,] a, double[] b)
        {
            int n = b.Length;
            for (int iCol = 0; iCol < n; iCol++)
            {
                int iPivot = iCol;
                for (int iRow = iCol + 1; iRow < n; iRow++)
                {
                    if (Math.Abs(a[iRow, iCol]) > Math.Abs(a[iPivot, iCol]))
                    {
                        iPivot = iRow;
                    }
                }
                if (iPivot != iCol)
                {
                    for (int k = 0; k < n; k++)
                    {
                        double dSwap = a[iCol, k];
                        a[iCol, k] = a[iPivot, k];
                        a[iPivot, k] = dSwap;
                    }
                    double dSwapB = b[iCol];
                    b[iCol] = b[iPivot];
                    b[iPivot] = dSwapB;
                }
                for (int iRow = iCol + 1; iRow < n; iRow++)
                {
                    double dFactor = a[iRow, iCol] / a[iCol, iCol];
                    if (dFactor == 0)
                    {
                        continue;
                    }
                    for (int k = iCol; k < n; k++)
                    {
                        a[iRow, k] -= dFactor * a[iCol, k];
                    }
                    b[iRow] -= dFactor * b[iCol];
                }
            }
            double[] x = new double[n];
            for (int iRow = n - 1; iRow >= 0; iRow--)
            {
                double dSum = b[iRow];
                for (int k = iRow + 1; k < n; k++)
                {
                    dSum -= a[iRow, k] * x[k];
                }
                x[iRow] = dSum / a[iRow, iRow];
            }
            return x;
        }
    }
}
