// Stand-in for AUIUtility of the maker's licence library AlraLio.Utility.AUI, which can't be had;
// written from this project's calls. Like the whole stand-in, it always refuses: it confirms no
// installation as a Belrero one, whatever level source, registry value or edition it is given.
using AlraLio.Utility.Application;
using ATSIICore;

namespace AlraLio.Utility.AUI
{
    /// <summary>
    /// Tells whether the installation is a Belrero one, which takes its level from the Belrero
    /// level source instead of a licence.
    /// </summary>
    public class AUIUtility
    {
        /// <summary>
        /// The level of an installation without a licence, the lowest: density mode (8) with
        /// measurement (2) and MIF (4) off, no Belrero (32) and no G7 or ISO (1).
        /// </summary>
        internal const int UNLICENSED_APPLICATION_LEVEL = 8 | 4 | 2;

        public AUIUtility(ApplicationLevel applicationLevel, EApplicationType applicationType)
        {
        }

        public bool IsBelreroApplication()
        {
            return false;
        }

        public int GetBelreroApplicationLevel()
        {
            return UNLICENSED_APPLICATION_LEVEL;
        }
    }
}
