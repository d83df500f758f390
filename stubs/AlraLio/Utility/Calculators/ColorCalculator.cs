// Stand-in for the maker's utility library AlraLio.Utility.Calculators, which can't be had;
// written from this project's calls with the press-room formulas (GATF / Preucil).
using System;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using ATSIICore;

namespace AlraLio.Utility.Calculators
{
    /// <summary>
    /// Print attributes worked out from densities and Lab. Where a paper ColorData is given
    /// (not null and not ColorData.GetNull()), densities are taken relative to it; otherwise they
    /// are absolute.
    /// </summary>
    public class ColorCalculator
    {
        public ColorCalculator()
        {
        }

        /// <summary>
        /// The brightness of a colour: its CIE lightness L*.
        /// </summary>
        public virtual double GetBrightness(ColorData cd)
        {
            return cd.GetLab().L;
        }

        /// <summary>
        /// The colour difference of an actual from its target by the parameters' formula and
        /// weights.
        /// </summary>
        public virtual double GetDeltaE(CIELABCOORD labActual, CIELABCOORD labTarget, IDeltaEParameters deParams)
        {
            switch (deParams.GetDefaultDeltaECalculation())
            {
                case EDeltaECalculation.CMC:
                    return ColorMath.ColorLib.CalculateDE(labTarget, labActual, EDEType.CMC, deParams.GetLDeltaECMC(), deParams.GetCDeltaECMC());
                case EDeltaECalculation.CIE_94:
                    return ColorMath.ColorLib.CalculateDE(labTarget, labActual, EDEType.CIE_94, deParams.GetLDeltaECIE94(), deParams.GetCDeltaECIE94());
                case EDeltaECalculation.CIE_2000:
                    return ColorMath.ColorLib.CalculateDE(labTarget, labActual, EDEType.CIE_2000, deParams.GetLDeltaECIE2000(), deParams.GetCDeltaECIE2000());
                default:
                    return ColorMath.ColorLib.CalculateDE(labTarget, labActual, EDEType.LABCH, 1, 1);
            }
        }

        public virtual double GetDensity(ColorData cd, ColorData paper, EDensityResponse response)
        {
            double dDensity = cd.GetDensity(response);
            if (IsPaper(paper))
            {
                dDensity -= paper.GetDensity(response);
            }
            return dDensity;
        }

        /// <summary>
        /// One filter's density of a gray balance patch.
        /// </summary>
        public virtual double GetGrayBalanceDensity(ColorData cd, ColorData paper, EDensityResponse response)
        {
            return GetDensity(cd, paper, response);
        }

        /// <summary>
        /// How far apart the cyan, magenta and yellow densities of a gray patch lie: highest
        /// minus lowest.
        /// </summary>
        public virtual double GetGrayBalanceRange(ColorData cd, ColorData paper)
        {
            double[] densities = GetSortedCMY(cd, paper);
            return densities[2] - densities[0];
        }

        /// <summary>
        /// GATF grayness: lowest over highest of the three filter densities, in percent.
        /// </summary>
        public virtual double GetGrayness(ColorData cd, ColorData paper)
        {
            double[] densities = GetSortedCMY(cd, paper);
            return densities[0] / densities[2] * 100;
        }

        /// <summary>
        /// GATF hue error: (middle - lowest) over (highest - lowest) of the three filter
        /// densities, in percent.
        /// </summary>
        public virtual double GetHueError(ColorData cd, ColorData paper)
        {
            double[] densities = GetSortedCMY(cd, paper);
            return (densities[1] - densities[0]) / (densities[2] - densities[0]) * 100;
        }

        /// <summary>
        /// Print contrast: (solid - tint) over solid density in the ink's filter, in percent.
        /// </summary>
        public virtual double GetPrintContrast(ColorData cdSolid, ColorData cdTint, ColorData paper, EDensityResponse response)
        {
            double dSolid = GetDensity(cdSolid, paper, response);
            double dTint = GetDensity(cdTint, paper, response);
            return (dSolid - dTint) / dSolid * 100;
        }

        /// <summary>
        /// Preucil's apparent trap: (overprint - first ink) over second ink, all in the second
        /// ink's filter and relative to the paper, in percent.
        /// </summary>
        public virtual double GetTrap(ColorData cdOverprint, ColorData cdFirst, ColorData cdSecond, ColorData paper, EDensityResponse response)
        {
            double dOverprint = GetDensity(cdOverprint, paper, response);
            double dFirst = GetDensity(cdFirst, paper, response);
            double dSecond = GetDensity(cdSecond, paper, response);
            return (dOverprint - dFirst) / dSecond * 100;
        }

        private static bool IsPaper(ColorData paper)
        {
            return paper != null && !paper.IsNull();
        }

        private double[] GetSortedCMY(ColorData cd, ColorData paper)
        {
            double[] densities = new double[]
            {
                GetDensity(cd, paper, EDensityResponse.EDensityResponse_Cyan),
                GetDensity(cd, paper, EDensityResponse.EDensityResponse_Magenta),
                GetDensity(cd, paper, EDensityResponse.EDensityResponse_Yellow)
            };
            Array.Sort(densities);
            return densities;
        }
    }
}
