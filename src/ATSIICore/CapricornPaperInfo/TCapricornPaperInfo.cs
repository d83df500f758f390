using System;
using System.Runtime.InteropServices;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// What the instrument measured of the paper and needs again for each spot measurement on it:
    /// the paper's reflectances, its narrowband and wideband LED readings, and its pixel readings.
    /// Sent to and from the instrument in this layout (632 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    [Serializable]
    public struct TCapricornPaperInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public double[] PaperRefls;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public double[] PaperNarrowbandLEDData;

        public double PaperWidebandRedLEDData;

        public double PaperWidebandGreenLEDData;

        public double PaperWidebandBlueLEDData;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public double[] PaperPixelData;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public double[] PaperPolarizedPixelData;

        public TCapricornPaperInfo(double[] paperRefls, double[] paperNarrowbandLEDData, double paperWidebandRedLEDData,
            double paperWidebandGreenLEDData, double paperWidebandBlueLEDData, double[] paperPixelData, double[] paperPolarizedPixelData)
        {
            PaperRefls = paperRefls;
            PaperNarrowbandLEDData = paperNarrowbandLEDData;
            PaperWidebandRedLEDData = paperWidebandRedLEDData;
            PaperWidebandGreenLEDData = paperWidebandGreenLEDData;
            PaperWidebandBlueLEDData = paperWidebandBlueLEDData;
            PaperPixelData = paperPixelData;
            PaperPolarizedPixelData = paperPolarizedPixelData;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is TCapricornPaperInfo))
            {
                return false;
            }
            TCapricornPaperInfo other = (TCapricornPaperInfo)obj;
            return AreArraysEqual(PaperRefls, other.PaperRefls)
                && AreArraysEqual(PaperNarrowbandLEDData, other.PaperNarrowbandLEDData)
                && PaperWidebandRedLEDData == other.PaperWidebandRedLEDData
                && PaperWidebandGreenLEDData == other.PaperWidebandGreenLEDData
                && PaperWidebandBlueLEDData == other.PaperWidebandBlueLEDData
                && AreArraysEqual(PaperPixelData, other.PaperPixelData)
                && AreArraysEqual(PaperPolarizedPixelData, other.PaperPolarizedPixelData);
        }

        public override int GetHashCode()
        {
            return PaperWidebandRedLEDData.GetHashCode() ^ PaperWidebandGreenLEDData.GetHashCode() ^ PaperWidebandBlueLEDData.GetHashCode();
        }

        /// <summary>
        /// Null equals only null; otherwise the same values in the same order.
        /// </summary>
        internal static bool AreArraysEqual(double[] first, double[] second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }
            if (first.Length != second.Length)
            {
                return false;
            }
            for (int ii = 0; ii < first.Length; ++ii)
            {
                if (first[ii] != second[ii])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
