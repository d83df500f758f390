using System;
using System.Runtime.InteropServices;
using AlraLio.ColorEnumerations.ColorStructs;
using ATSIICore.CapricornPaperInfo;
using ATSIICore.SpotMeasurement;

namespace ATSIICore
{
    /// <summary>
    /// The instrument's measurement of the paper, in the layout it sends it (1272 bytes): the
    /// reflectances with UV included and polarized, their densities, and the paper information the
    /// instrument needs for spot measurements on this paper.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    [Serializable]
    public struct TCapricornPaperMeasurement
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public double[] PaperUVIncludedRefls;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public double[] PaperPolarizedRefls;

        public DENSITYSTRUCT DensityUVIncluded;

        public DENSITYSTRUCT DensityPolarized;

        public TCapricornPaperInfo PaperInfo;

        public override bool Equals(object obj)
        {
            if (!(obj is TCapricornPaperMeasurement))
            {
                return false;
            }
            TCapricornPaperMeasurement other = (TCapricornPaperMeasurement)obj;
            return TCapricornSpotMeasurement.AreArraysEqual(PaperUVIncludedRefls, other.PaperUVIncludedRefls)
                && TCapricornSpotMeasurement.AreArraysEqual(PaperPolarizedRefls, other.PaperPolarizedRefls)
                && DensityUVIncluded.Equals(other.DensityUVIncluded)
                && DensityPolarized.Equals(other.DensityPolarized)
                && PaperInfo.Equals(other.PaperInfo);
        }

        public override int GetHashCode()
        {
            return DensityUVIncluded.GetHashCode() ^ PaperInfo.GetHashCode();
        }
    }
}
