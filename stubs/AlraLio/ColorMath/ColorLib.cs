// Stand-in for the maker's colour library AlraLio.ColorMath, which can't be had; written from this
// project's calls with the standard formulas: CIE 15 colorimetry, ISO 5-3 densities, and the
// CIE76, CMC(l:c), CIE94 and CIEDE2000 colour differences.
using System;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;

namespace AlraLio.ColorMath
{
    /// <summary>
    /// Colour maths on reflectance spectra of 31 values, 400 to 700 nm every 10 nm, in percent.
    /// </summary>
    public static class ColorLib
    {
        public const int NUM_WAVELENGTHS = 31;

        /// <summary>
        /// A density no instrument reads past: weighted reflectances below 0.001 % count as 0.001 %.
        /// </summary>
        private const double MIN_REFLECTANCE_RATIO = 0.00001;

        #region Colorimetry
        /// <summary>
        /// The illuminant and the colour-matching functions of an illuminant/observer pair. DUAL
        /// and values without a pair of their own are D50, 2 degree.
        /// </summary>
        private static void GetTables(EIllumObs illumObs, out double[] illum, out double[] xBar, out double[] yBar, out double[] zBar)
        {
            int iPair = (int)illumObs;
            switch (illumObs)
            {
                case EIllumObs.A_2:
                case EIllumObs.A_10:
                    illum = ColorTables.A;
                    break;
                case EIllumObs.C_2:
                case EIllumObs.C_10:
                    illum = ColorTables.C;
                    break;
                case EIllumObs.D50_10:
                    illum = ColorTables.D50;
                    break;
                case EIllumObs.D65_2:
                case EIllumObs.D65_10:
                    illum = ColorTables.D65;
                    break;
                case EIllumObs.F2_2:
                case EIllumObs.F2_10:
                    illum = ColorTables.F2;
                    break;
                case EIllumObs.F7_2:
                case EIllumObs.F7_10:
                    illum = ColorTables.F7;
                    break;
                case EIllumObs.F11_2:
                case EIllumObs.F11_10:
                    illum = ColorTables.F11;
                    break;
                case EIllumObs.E_2:
                case EIllumObs.E_10:
                    illum = null;
                    break;
                default:
                    illum = ColorTables.D50;
                    iPair = (int)EIllumObs.D50_2;
                    break;
            }
            // The pairs alternate 2 degree (even) and 10 degree (odd) up to E_10.
            bool b10Degree = iPair <= (int)EIllumObs.E_10 && iPair % 2 == 1;
            xBar = b10Degree ? ColorTables.X10 : ColorTables.X2;
            yBar = b10Degree ? ColorTables.Y10 : ColorTables.Y2;
            zBar = b10Degree ? ColorTables.Z10 : ColorTables.Z2;
        }

        /// <summary>
        /// The 3 x 31 weights that turn a reflectance in percent into X, Y, Z (Y of the perfect
        /// white = 100): the illuminant times the colour-matching function, over the sum of the
        /// illuminant times y-bar.
        /// </summary>
        internal static double[][] GetXYZWeights(EIllumObs illumObs)
        {
            double[] illum, xBar, yBar, zBar;
            GetTables(illumObs, out illum, out xBar, out yBar, out zBar);
            double dNorm = 0;
            for (int i = 0; i < NUM_WAVELENGTHS; i++)
            {
                dNorm += (illum == null ? 100 : illum[i]) * yBar[i];
            }
            double[][] weights = new double[3][] { new double[NUM_WAVELENGTHS], new double[NUM_WAVELENGTHS], new double[NUM_WAVELENGTHS] };
            for (int i = 0; i < NUM_WAVELENGTHS; i++)
            {
                double dS = (illum == null ? 100 : illum[i]) / dNorm;
                weights[0][i] = dS * xBar[i];
                weights[1][i] = dS * yBar[i];
                weights[2][i] = dS * zBar[i];
            }
            return weights;
        }

        /// <summary>
        /// X, Y, Z of a reflectance spectrum in percent.
        /// </summary>
        internal static double[] ReflToXYZ(double[] refls, double[][] weights)
        {
            if (refls == null || refls.Length != NUM_WAVELENGTHS)
            {
                throw new ArgumentException("A reflectance spectrum has 31 values, 400 to 700 nm.", "refls");
            }
            double[] xyz = new double[3];
            for (int c = 0; c < 3; c++)
            {
                for (int i = 0; i < NUM_WAVELENGTHS; i++)
                {
                    xyz[c] += weights[c][i] * refls[i];
                }
            }
            return xyz;
        }

        /// <summary>
        /// X, Y, Z of the perfect reflecting diffuser (100 % at every wavelength).
        /// </summary>
        internal static double[] WhitePoint(double[][] weights)
        {
            double[] white = new double[3];
            for (int c = 0; c < 3; c++)
            {
                for (int i = 0; i < NUM_WAVELENGTHS; i++)
                {
                    white[c] += weights[c][i] * 100;
                }
            }
            return white;
        }

        internal static double LabF(double t)
        {
            return t > 216.0 / 24389.0 ? Math.Pow(t, 1.0 / 3.0) : (24389.0 / 27.0 * t + 16) / 116;
        }

        internal static double LabFInverse(double f)
        {
            return f * f * f > 216.0 / 24389.0 ? f * f * f : (116 * f - 16) / (24389.0 / 27.0);
        }

        internal static CIELABCOORD XYZToLab(double[] xyz, double[] white)
        {
            double fx = LabF(xyz[0] / white[0]);
            double fy = LabF(xyz[1] / white[1]);
            double fz = LabF(xyz[2] / white[2]);
            return new CIELABCOORD(116 * fy - 16, 500 * (fx - fy), 200 * (fy - fz));
        }

        /// <summary>
        /// X, Y, Z relative to the white (white = 1, 1, 1) of a Lab coordinate.
        /// </summary>
        internal static double[] LabToRelativeXYZ(CIELABCOORD lab)
        {
            double fy = (lab.L + 16) / 116;
            return new double[] { LabFInverse(fy + lab.a / 500), LabFInverse(fy), LabFInverse(fy - lab.b / 200) };
        }

        /// <summary>
        /// CIE 1976 L*a*b* of a reflectance spectrum under an illuminant/observer pair.
        /// </summary>
        public static CIELABCOORD ReflToCIELab(double[] refls, EIllumObs illumObs)
        {
            double[][] weights = GetXYZWeights(illumObs);
            return XYZToLab(ReflToXYZ(refls, weights), WhitePoint(weights));
        }

        public static CIELCHCOORD CIELabToCIELCh(ref CIELABCOORD lab)
        {
            CIELCHCOORD lch = new CIELCHCOORD();
            lch.L = lab.L;
            lch.C = Math.Sqrt(lab.a * lab.a + lab.b * lab.b);
            lch.h = HueDegrees(lab.a, lab.b);
            return lch;
        }

        private static double HueDegrees(double a, double b)
        {
            if (a == 0 && b == 0)
            {
                return 0;
            }
            double h = Math.Atan2(b, a) * 180 / Math.PI;
            return h < 0 ? h + 360 : h;
        }
        #endregion

        #region Densitometry
        /// <summary>
        /// ISO 5-3 densities of a reflectance: visual, and cyan, magenta and yellow through the red,
        /// green and blue filters of the status. With a paper spectrum the densities are relative
        /// to the paper; without, to the perfect white. The extra channels are -1 (not measured).
        /// </summary>
        public static DENSITYSTRUCT ReflToDensities(double[] refls, double[] paper, EDensityStatus densityStatus)
        {
            double[] red, green, blue;
            GetStatusTables(densityStatus, out red, out green, out blue);
            return new DENSITYSTRUCT(
                Density(refls, paper, ColorTables.Visual),
                Density(refls, paper, red),
                Density(refls, paper, green),
                Density(refls, paper, blue),
                -1, -1, -1, -1, -1);
        }

        /// <summary>
        /// The red, green and blue spectral products of a status. E and T have their own; Ex and
        /// Txp are measured as E and T, and the statuses with no ISO 5-3 product of their own
        /// (high-fidelity, spectral, unknown) through status T, the press-room default.
        /// </summary>
        private static void GetStatusTables(EDensityStatus densityStatus, out double[] red, out double[] green, out double[] blue)
        {
            switch (densityStatus)
            {
                case EDensityStatus.STATUS_E:
                case EDensityStatus.STATUS_Ex:
                    red = ColorTables.StatusERed;
                    green = ColorTables.StatusEGreen;
                    blue = ColorTables.StatusEBlue;
                    break;
                case EDensityStatus.STATUS_A:
                    red = ColorTables.StatusARed;
                    green = ColorTables.StatusAGreen;
                    blue = ColorTables.StatusABlue;
                    break;
                case EDensityStatus.STATUS_I:
                    red = ColorTables.StatusIRed;
                    green = ColorTables.StatusIGreen;
                    blue = ColorTables.StatusIBlue;
                    break;
                default:
                    red = ColorTables.StatusTRed;
                    green = ColorTables.StatusTGreen;
                    blue = ColorTables.StatusTBlue;
                    break;
            }
        }

        /// <summary>
        /// D = -log10(sum(P R) / sum(P Rref)), P the spectral product, Rref the paper or 100 %.
        /// </summary>
        private static double Density(double[] refls, double[] paper, double[] product)
        {
            if (refls == null || refls.Length != NUM_WAVELENGTHS)
            {
                throw new ArgumentException("A reflectance spectrum has 31 values, 400 to 700 nm.", "refls");
            }
            double dSample = 0;
            double dReference = 0;
            for (int i = 0; i < NUM_WAVELENGTHS; i++)
            {
                dSample += product[i] * refls[i];
                dReference += product[i] * (paper == null ? 100 : paper[i]);
            }
            return -Math.Log10(Math.Max(dSample / dReference, MIN_REFLECTANCE_RATIO));
        }
        #endregion

        #region Colour difference
        /// <summary>
        /// The colour difference of two spectra, both taken to Lab under illumObs.
        /// </summary>
        public static double CalculateDE(double[] refls1, double[] refls2, EIllumObs illumObs, EDEType deType, double dL, double dC)
        {
            return CalculateDE(ReflToCIELab(refls1, illumObs), ReflToCIELab(refls2, illumObs), deType, dL, dC);
        }

        /// <summary>
        /// The colour difference of a sample (lab2) from a standard (lab1). dL and dC are the
        /// lightness and chroma weights: l and c of CMC(l:c), kL and kC of CIE94 and CIEDE2000
        /// (kH = 1). LABCH, the CIE 1976 distance, has no weights.
        /// </summary>
        public static double CalculateDE(CIELABCOORD lab1, CIELABCOORD lab2, EDEType deType, double dL, double dC)
        {
            switch (deType)
            {
                case EDEType.CMC:
                    return DeltaECMC(lab1, lab2, dL, dC);
                case EDEType.CIE_94:
                    return DeltaE94(lab1, lab2, dL, dC);
                case EDEType.CIE_2000:
                    return DeltaE2000(lab1, lab2, dL, dC);
                default:
                    return DeltaE76(lab1, lab2);
            }
        }

        private static double DeltaE76(CIELABCOORD lab1, CIELABCOORD lab2)
        {
            double dL = lab1.L - lab2.L;
            double da = lab1.a - lab2.a;
            double db = lab1.b - lab2.b;
            return Math.Sqrt(dL * dL + da * da + db * db);
        }

        /// <summary>
        /// The square of the hue difference, from dE76^2 - dL^2 - dC^2 (never below 0).
        /// </summary>
        private static double DeltaHSquared(CIELABCOORD lab1, CIELABCOORD lab2, double dDeltaC)
        {
            double dE = DeltaE76(lab1, lab2);
            double dDeltaL = lab1.L - lab2.L;
            return Math.Max(0, dE * dE - dDeltaL * dDeltaL - dDeltaC * dDeltaC);
        }

        private static double DeltaECMC(CIELABCOORD lab1, CIELABCOORD lab2, double dl, double dc)
        {
            double dC1 = Math.Sqrt(lab1.a * lab1.a + lab1.b * lab1.b);
            double dC2 = Math.Sqrt(lab2.a * lab2.a + lab2.b * lab2.b);
            double dDeltaL = lab1.L - lab2.L;
            double dDeltaC = dC1 - dC2;
            double dDeltaH2 = DeltaHSquared(lab1, lab2, dDeltaC);
            double dSL = lab1.L < 16 ? 0.511 : 0.040975 * lab1.L / (1 + 0.01765 * lab1.L);
            double dSC = 0.0638 * dC1 / (1 + 0.0131 * dC1) + 0.638;
            double dH1 = HueDegrees(lab1.a, lab1.b);
            double dT = (dH1 >= 164 && dH1 <= 345)
                ? 0.56 + Math.Abs(0.2 * Math.Cos((dH1 + 168) * Math.PI / 180))
                : 0.36 + Math.Abs(0.4 * Math.Cos((dH1 + 35) * Math.PI / 180));
            double dC1p4 = Math.Pow(dC1, 4);
            double dF = Math.Sqrt(dC1p4 / (dC1p4 + 1900));
            double dSH = dSC * (dF * dT + 1 - dF);
            double dTermL = dDeltaL / (dl * dSL);
            double dTermC = dDeltaC / (dc * dSC);
            return Math.Sqrt(dTermL * dTermL + dTermC * dTermC + dDeltaH2 / (dSH * dSH));
        }

        private static double DeltaE94(CIELABCOORD lab1, CIELABCOORD lab2, double kL, double kC)
        {
            double dC1 = Math.Sqrt(lab1.a * lab1.a + lab1.b * lab1.b);
            double dC2 = Math.Sqrt(lab2.a * lab2.a + lab2.b * lab2.b);
            double dDeltaL = lab1.L - lab2.L;
            double dDeltaC = dC1 - dC2;
            double dDeltaH2 = DeltaHSquared(lab1, lab2, dDeltaC);
            double dSC = 1 + 0.045 * dC1;
            double dSH = 1 + 0.015 * dC1;
            double dTermL = dDeltaL / kL;
            double dTermC = dDeltaC / (kC * dSC);
            return Math.Sqrt(dTermL * dTermL + dTermC * dTermC + dDeltaH2 / (dSH * dSH));
        }

        /// <summary>
        /// CIEDE2000 (CIE 142-2001), as Sharma, Wu and Dalal set it out.
        /// </summary>
        private static double DeltaE2000(CIELABCOORD lab1, CIELABCOORD lab2, double kL, double kC)
        {
            const double kH = 1;
            double dDeg = Math.PI / 180;
            double dC1 = Math.Sqrt(lab1.a * lab1.a + lab1.b * lab1.b);
            double dC2 = Math.Sqrt(lab2.a * lab2.a + lab2.b * lab2.b);
            double dCMean7 = Math.Pow((dC1 + dC2) / 2, 7);
            double dG = 0.5 * (1 - Math.Sqrt(dCMean7 / (dCMean7 + Math.Pow(25, 7))));
            double da1 = (1 + dG) * lab1.a;
            double da2 = (1 + dG) * lab2.a;
            double dC1p = Math.Sqrt(da1 * da1 + lab1.b * lab1.b);
            double dC2p = Math.Sqrt(da2 * da2 + lab2.b * lab2.b);
            double dh1p = HueDegrees(da1, lab1.b);
            double dh2p = HueDegrees(da2, lab2.b);

            double dDeltaLp = lab2.L - lab1.L;
            double dDeltaCp = dC2p - dC1p;
            double dDeltahp = 0;
            if (dC1p * dC2p != 0)
            {
                dDeltahp = dh2p - dh1p;
                if (dDeltahp > 180)
                {
                    dDeltahp -= 360;
                }
                else if (dDeltahp < -180)
                {
                    dDeltahp += 360;
                }
            }
            double dDeltaHp = 2 * Math.Sqrt(dC1p * dC2p) * Math.Sin(dDeltahp / 2 * dDeg);

            double dLpMean = (lab1.L + lab2.L) / 2;
            double dCpMean = (dC1p + dC2p) / 2;
            double dhpMean = dh1p + dh2p;
            if (dC1p * dC2p != 0)
            {
                if (Math.Abs(dh1p - dh2p) <= 180)
                {
                    dhpMean /= 2;
                }
                else
                {
                    dhpMean = dhpMean < 360 ? (dhpMean + 360) / 2 : (dhpMean - 360) / 2;
                }
            }
            double dT = 1 - 0.17 * Math.Cos((dhpMean - 30) * dDeg) + 0.24 * Math.Cos(2 * dhpMean * dDeg)
                + 0.32 * Math.Cos((3 * dhpMean + 6) * dDeg) - 0.20 * Math.Cos((4 * dhpMean - 63) * dDeg);
            double dDeltaTheta = 30 * Math.Exp(-Math.Pow((dhpMean - 275) / 25, 2));
            double dCpMean7 = Math.Pow(dCpMean, 7);
            double dRC = 2 * Math.Sqrt(dCpMean7 / (dCpMean7 + Math.Pow(25, 7)));
            double dL50 = (dLpMean - 50) * (dLpMean - 50);
            double dSL = 1 + 0.015 * dL50 / Math.Sqrt(20 + dL50);
            double dSC = 1 + 0.045 * dCpMean;
            double dSH = 1 + 0.015 * dCpMean * dT;
            double dRT = -Math.Sin(2 * dDeltaTheta * dDeg) * dRC;

            double dTermL = dDeltaLp / (kL * dSL);
            double dTermC = dDeltaCp / (kC * dSC);
            double dTermH = dDeltaHp / (kH * dSH);
            return Math.Sqrt(dTermL * dTermL + dTermC * dTermC + dTermH * dTermH + dRT * dTermC * dTermH);
        }
        #endregion

        #region Estimates
        /// <summary>
        /// The spectrum of n inks printed over each other on paper at the given tint percentages:
        /// each ink filters the light by its transmittance (its solid over the paper) on the share
        /// of the area it covers (Murray-Davies), and the inks multiply.
        /// </summary>
        public static double[] EstimateRefls(int n, double[][] refls, int[] tints, double[] paperRefls)
        {
            return Estimate(n, refls, tints, paperRefls, false);
        }

        /// <summary>
        /// As EstimateRefls, except that an opaque (white) ink, one lighter than the paper, covers
        /// what lies under it instead of filtering it.
        /// </summary>
        public static double[] EstimateReflsForBestColor(int n, double[][] refls, int[] tints, double[] paperRefls)
        {
            return Estimate(n, refls, tints, paperRefls, true);
        }

        private static double[] Estimate(int n, double[][] refls, int[] tints, double[] paperRefls, bool bOpaqueWhites)
        {
            double[] result = (double[])paperRefls.Clone();
            double dPaperMean = Mean(paperRefls);
            for (int iInk = 0; iInk < n; iInk++)
            {
                double dCoverage = tints[iInk] / 100.0;
                bool bOpaque = bOpaqueWhites && Mean(refls[iInk]) > dPaperMean;
                for (int i = 0; i < result.Length; i++)
                {
                    if (bOpaque)
                    {
                        result[i] = (1 - dCoverage) * result[i] + dCoverage * refls[iInk][i];
                    }
                    else
                    {
                        double dTransmittance = paperRefls[i] > 0 ? refls[iInk][i] / paperRefls[i] : 0;
                        result[i] *= 1 - dCoverage + dCoverage * dTransmittance;
                    }
                }
            }
            return result;
        }

        private static double Mean(double[] values)
        {
            double dSum = 0;
            foreach (double d in values)
            {
                dSum += d;
            }
            return dSum / values.Length;
        }

        /// <summary>
        /// The Lab counterpart of EstimateRefls: the same model on the tristimulus values relative
        /// to the paper, which need no white point.
        /// </summary>
        public static CIELABCOORD EstimateColor(int n, CIELABCOORD[] labs, int[] tints, ref CIELABCOORD paperLab)
        {
            double[] paper = LabToRelativeXYZ(paperLab);
            double[] result = (double[])paper.Clone();
            for (int iInk = 0; iInk < n; iInk++)
            {
                double dCoverage = tints[iInk] / 100.0;
                double[] ink = LabToRelativeXYZ(labs[iInk]);
                for (int c = 0; c < 3; c++)
                {
                    double dTransmittance = paper[c] > 0 ? ink[c] / paper[c] : 0;
                    result[c] *= 1 - dCoverage + dCoverage * dTransmittance;
                }
            }
            return XYZToLab(result, new double[] { 1, 1, 1 });
        }
        #endregion
    }
}
