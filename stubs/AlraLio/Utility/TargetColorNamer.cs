// Stand-in for the maker's utility library's TargetColorNamer (AlraLio.Utility), which can't be
// had; written from this project's calls. Names: a tint "Cyan 50%", an overprint
// "Cyan+Magenta"; a job's colours carry their sheet side: "Cyan[F1]" for the front ink well 1,
// "Paper[B]" for the back paper.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace AlraLio.Utility
{
    /// <summary>
    /// Builds and reads the names of combined colours and of a job's colours per sheet side.
    /// </summary>
    public static class TargetColorNamer
    {
        private const string COMBINE_SEPARATOR = "+";
        private static readonly Regex SHEET_SIDE_INK_WELL = new Regex(@"\[[FB]\d+\]$");
        private static readonly Regex SHEET_SIDE_PAPER = new Regex(@"\[[FB]\]$");
        private static readonly Regex BACK_SIDE = new Regex(@"\[B\d*\]");

        /// <summary>
        /// The names joined, e.g. "Cyan+Magenta".
        /// </summary>
        public static string CreateCombinedColorName(string[] arrNames)
        {
            return string.Join(COMBINE_SEPARATOR, arrNames);
        }

        /// <summary>
        /// Each name with its tint percentage, joined, e.g. "Cyan 50%+Magenta 40%".
        /// </summary>
        public static string CreateCombinedColorName(string[] arrNames, int[] arrPercents)
        {
            if (arrNames.Length != arrPercents.Length)
            {
                throw new ArgumentException("There must be one percentage per name.");
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < arrNames.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(COMBINE_SEPARATOR);
                }
                sb.Append(arrNames[i]).Append(' ').Append(arrPercents[i]).Append('%');
            }
            return sb.ToString();
        }

        public static string CreateSheetSideInkWellSolidColorName(string strName, bool bIsFront, int iInkWell)
        {
            return strName + "[" + (bIsFront ? "F" : "B") + iInkWell + "]";
        }

        public static string CreateSheetSidePaperColorName(string strName, bool bIsFront)
        {
            return strName + "[" + (bIsFront ? "F" : "B") + "]";
        }

        public static string RemoveSheetSideInkWellStringFromColorName(string strName)
        {
            return SHEET_SIDE_INK_WELL.Replace(strName, "");
        }

        public static string RemoveSheetSideFromPaperName(string strName)
        {
            return SHEET_SIDE_PAPER.Replace(strName, "");
        }

        /// <summary>
        /// False only for a colour named for the back side, or combined from back side inks.
        /// </summary>
        public static bool IsColorFromFront(string strName)
        {
            return !BACK_SIDE.IsMatch(strName);
        }
    }
}
