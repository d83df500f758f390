using System;

namespace PressInterface
{
    /// <summary>
    /// A press that prints both sides of the sheet. Its printing units are split at the perfecting
    /// unit: the units up to it print one side, the units after it the other.
    /// </summary>
    [Serializable]
    public class PressSuperPerfected : Press
    {
        private bool m_bBottomZoneAscending;
        private int m_iPerfectingUnit;

        public PressSuperPerfected(string strName, string strComments, EPressType ePressType, int iInkUnits,
            double dZoneWidth, double dAlleyZoneWidth, int iZoneCount, bool bTopZoneAscending,
            bool bBottomZoneAscending, int iPerfectingUnit)
            : base(strName, strComments, ePressType, iInkUnits, dZoneWidth, dAlleyZoneWidth, iZoneCount, bTopZoneAscending)
        {
            m_bBottomZoneAscending = bBottomZoneAscending;
            m_iPerfectingUnit = iPerfectingUnit;
        }

        public virtual bool UseBottomZoneAscending()
        {
            return m_bBottomZoneAscending;
        }

        /// <summary>
        /// The number of printing units before the sheet is perfected.
        /// </summary>
        public virtual int GetPerfectingUnit()
        {
            return m_iPerfectingUnit;
        }
    }
}
