using ATSIICore.Jobs;
using ATSIICore.Util;
using PressInterface;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Decides whether a side's patch positions are written mirrored across the sheet: the back
    /// of a perfecting press is seen from the other side, so its positions are flipped when the
    /// press tool setting FlipZonesOnPerfectingSide says so (default from the edition and
    /// instrument). A trailing colour bar turns the sheet end for end and undoes the flip.
    /// </summary>
    public class SheetFlipDeterminer
    {
        private readonly bool m_bFlip;

        public SheetFlipDeterminer(EColorbarLocation colorbarLocation, EPressType pressType, bool bFront,
            bool bFlipOnPerfectingDefaultSetting, PressToolOptionsFromIniFile pressToolOptions)
        {
            bool bPerfecting = pressType == EPressType.PRESS_PERFECTING
                || pressType == EPressType.PRESS_PERFECTING_REVERSE
                || pressType == EPressType.PRESS_SUPER_PERFECTING;
            bool bFlipSetting = pressToolOptions == null
                ? bFlipOnPerfectingDefaultSetting
                : pressToolOptions.GetFlipZonesOnPerfecting(bFlipOnPerfectingDefaultSetting);
            m_bFlip = bPerfecting && !bFront && bFlipSetting
                && colorbarLocation != EColorbarLocation.COLORBAR_TRAILING;
        }

        public bool IsFlipped
        {
            get { return m_bFlip; }
        }

        /// <summary>
        /// The scanning bar of a Belrero or Capricorn system sees the back side as it is printed,
        /// so its zones are not flipped by default.
        /// </summary>
        public static bool FlipZonesOnPerfectingDefaultSetting(bool isCapricorn, bool isBelrero)
        {
            return !isCapricorn && !isBelrero;
        }
    }
}
