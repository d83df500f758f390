/*
 * Pairs a density status with paper info in a sequential, one-byte-packed layout so both marshal
 * as a single block; the constructor just stores both.
 */
using System;
using System.Runtime.InteropServices;
using AlraLio.ColorEnumerations;

namespace ATSIICore.SpotMeasurement
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    [Serializable]
    public struct TMeasurementInfo
    {
        public EDensityStatus DensityStatus;

        public CapricornPaperInfo.TCapricornPaperInfo PaperInfo;

        public TMeasurementInfo(EDensityStatus densityStatus, CapricornPaperInfo.TCapricornPaperInfo paperInfo)
        {
            this.DensityStatus = densityStatus;
            this.PaperInfo = paperInfo;
        }
    }
}
