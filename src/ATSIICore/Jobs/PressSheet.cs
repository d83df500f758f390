/*
 * Holds a sheet's alignment, its width and the alignment offset. The default constructor gives a
 * centred sheet with zero width and zero offset. After construction the width cannot change, while
 * SetPressSheetAlignment changes the alignment and the offset together.
 */
using System;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// How the sheet lies on the press: its alignment, its length across the press and the offset
    /// of the alignment in millimetres.
    /// </summary>
    [Serializable]
    public class PressSheet
    {
        private ESheetAlignment m_eSheetAlignment;
        private double m_dSheetWidth;
        private double m_dAlignmentOffsetMM;

        public PressSheet()
            : this(ESheetAlignment.ESheetLay_CENTER, 0, 0)
        {
        }

        public PressSheet(ESheetAlignment eSheetAlignment, double dSheetWidth, double dAlignmentOffsetMM)
        {
            m_eSheetAlignment = eSheetAlignment;
            m_dSheetWidth = dSheetWidth;
            m_dAlignmentOffsetMM = dAlignmentOffsetMM;
        }

        public ESheetAlignment GetPressSheetAlignment()
        {
            return m_eSheetAlignment;
        }

        public double GetSheetWidth()
        {
            return m_dSheetWidth;
        }

        public double GetAlignmentOffsetMM()
        {
            return m_dAlignmentOffsetMM;
        }

        /// <summary>
        /// Replaces the alignment and the offset in one call and leaves the width as it was built.
        /// </summary>
        public void SetPressSheetAlignment(ESheetAlignment eSheetAlignment, double dAlignmentOffsetMM)
        {
            m_eSheetAlignment = eSheetAlignment;
            m_dAlignmentOffsetMM = dAlignmentOffsetMM;
        }
    }
}
