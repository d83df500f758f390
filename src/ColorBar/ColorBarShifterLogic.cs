using ATSIICore.Inks;

namespace ColorBar
{
    /// <summary>
    /// Decides how far a colour bar is shifted: a bar is laid out from the first ink well, so
    /// when the first wells of the side hold no ink, the bar moves on to the first well that
    /// does, as long as all its patches stay within the side's wells.
    /// </summary>
    public class ColorBarShifterLogic
    {
        private readonly ColorBarShifter m_shifter;
        private readonly TPatchSignatureUtility m_signatureUtility;
        private readonly ColorBarModifierFactory m_modifierFactory;

        public ColorBarShifterLogic(ColorBarShifter shifter, TPatchSignatureUtility signatureUtility,
            ColorBarModifierFactory modifierFactory)
        {
            m_shifter = shifter;
            m_signatureUtility = signatureUtility;
            m_modifierFactory = modifierFactory;
        }

        /// <summary>
        /// The number of empty wells before the first inked one, or 0 when the bar would run
        /// past the last well or no well holds ink.
        /// </summary>
        public virtual int GetShift(ColorBarDefinition colorBar, InkWellsInterface inkWells, int iNumOfInkWells)
        {
            int iOffset = 0;
            while (iOffset < iNumOfInkWells && inkWells.GetInk(inkWells.StartLocation + iOffset) == null)
            {
                iOffset++;
            }
            if (iOffset == iNumOfInkWells)
            {
                return 0;
            }
            foreach (Patch patch in colorBar.GetPatches())
            {
                if (m_signatureUtility.GetHighestInkWell(patch.GetTPatchSignature()) + iOffset > iNumOfInkWells)
                {
                    return 0;
                }
            }
            return iOffset;
        }

        public virtual void ShiftColorBar(ColorBarDefinition colorBar, InkWellsInterface inkWells, int iNumOfInkWells)
        {
            int iOffset = GetShift(colorBar, inkWells, iNumOfInkWells);
            if (iOffset > 0)
            {
                m_shifter.Shift(colorBar, iOffset, m_modifierFactory);
            }
        }
    }
}
