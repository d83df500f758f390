using System;
using System.Globalization;
using System.Text;
using AlraLio.ColorEnumerations;
using ATSIICore.Jobs;
using ATSIICore.Sheets;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Formatting shared by the output file writers: invariant numbers, names of the job's
    /// settings, sheet dates and the scanned side.
    /// </summary>
    public static class FileWriterUtil
    {
        /// <summary>
        /// Numbers are written with a point whatever the machine's culture.
        /// </summary>
        public static readonly IFormatProvider NUMFORMAT_DEFAULT = CultureInfo.InvariantCulture;

        /// <summary>
        /// Output files are plain ASCII.
        /// </summary>
        public static Encoding GetEncoder()
        {
            return Encoding.ASCII;
        }

        /// <summary>
        /// Two decimals at most: 1.5 gives "1.5", 1.005 "1.01".
        /// </summary>
        public static string FormatDouble(double d)
        {
            return String.Format(NUMFORMAT_DEFAULT, "{0:0.##}", d);
        }

        /// <summary>
        /// A flipped side counts its positions from the far edge of the sheet.
        /// </summary>
        public static double GetDisplayXPosition(SheetFlipDeterminer sheetFlipDeterminer, double dXPosition, double dSheetWidth)
        {
            return sheetFlipDeterminer.IsFlipped ? dSheetWidth - dXPosition : dXPosition;
        }

        /// <summary>
        /// "D50/2", "D65/10" and so on. The enums carry several names per value, so the names are
        /// written out here rather than taken from ToString.
        /// </summary>
        public static string GetIllumName(EIllumObs illumObs)
        {
            string[] astrNames = { "A/2", "A/10", "C/2", "C/10", "D50/2", "D50/10", "D65/2", "D65/10",
                "F2/2", "F2/10", "F7/2", "F7/10", "F11/2", "F11/10", "E/2", "E/10", "Dual" };
            int i = (int)illumObs;
            return (i >= 0 && i < astrNames.Length) ? astrNames[i] : "Unknown";
        }

        public static string GetStatusName(EDensityStatus densityStatus)
        {
            switch (densityStatus)
            {
                case EDensityStatus.STATUS_E:
                    return "E";
                case EDensityStatus.STATUS_I:
                    return "I";
                case EDensityStatus.STATUS_A:
                    return "A";
                case EDensityStatus.STATUS_T:
                    return "T";
                default:
                    return "Unknown";
            }
        }

        public static string GetScanningSide(IJobSheetSide jobSheetSide)
        {
            return jobSheetSide.IsSheetFront() ? "Front" : "Back";
        }

        /// <summary>
        /// In continuous perfecting mode a file carries both sides.
        /// </summary>
        public static string GetScanningSide(Job job, bool isContinuousPerfectingEnabled)
        {
            if (job.IsPerfecting() && isContinuousPerfectingEnabled)
            {
                return "Both";
            }
            return GetScanningSide(job);
        }

        public static string GetSheetDate(Sheet sheet)
        {
            return sheet.CreationTime.ToString("yyyy-MM-dd", NUMFORMAT_DEFAULT);
        }

        public static string GetSheetTime(Sheet sheet)
        {
            return sheet.CreationTime.ToString("HH:mm:ss", NUMFORMAT_DEFAULT);
        }

        public static string GetStringForSheetMode(ESheetState eSheetState)
        {
            switch (eSheetState)
            {
                case ESheetState.EMakeReady:
                    return "MakeReady";
                case ESheetState.EProduction:
                    return "Production";
                case ESheetState.EOKSheet:
                    return "OKSheet";
                default:
                    return "Invalid";
            }
        }
    }
}
