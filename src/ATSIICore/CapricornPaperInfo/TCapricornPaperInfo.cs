using System;
using System.Runtime.InteropServices;
using ATSIICore.SpotMeasurement;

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
        /// <summary>
        /// Field order is the wire order, and each array must have exactly its SizeConst length to
        /// marshal. With Pack 1 there is no padding: 31 + 13 + 3 + 16 + 16 = 79 doubles, 79 × 8 =
        /// 632 bytes.
        /// </summary>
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

        /// <summary>
        /// The arrays are stored as given, not copied, so later changes to them show in the struct.
        /// </summary>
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

        /// <summary>
        /// Arrays are compared by content through AreArraysEqual, the wideband values with ==, so a
        /// NaN never matches itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TCapricornPaperInfo))
            {
                return false;
            }
            TCapricornPaperInfo other = (TCapricornPaperInfo)obj;
            return TCapricornSpotMeasurement.AreArraysEqual(PaperRefls, other.PaperRefls)
                && TCapricornSpotMeasurement.AreArraysEqual(PaperNarrowbandLEDData, other.PaperNarrowbandLEDData)
                && PaperWidebandRedLEDData == other.PaperWidebandRedLEDData
                && PaperWidebandGreenLEDData == other.PaperWidebandGreenLEDData
                && PaperWidebandBlueLEDData == other.PaperWidebandBlueLEDData
                && TCapricornSpotMeasurement.AreArraysEqual(PaperPixelData, other.PaperPixelData)
                && TCapricornSpotMeasurement.AreArraysEqual(PaperPolarizedPixelData, other.PaperPolarizedPixelData);
        }

        public override int GetHashCode()
        {
            // Only the wideband values count, so equal structs always hash alike; the arrays are
            // left out.
            return PaperWidebandRedLEDData.GetHashCode() ^ PaperWidebandGreenLEDData.GetHashCode() ^ PaperWidebandBlueLEDData.GetHashCode();
        }
    }
}
