using System;
using ATSIICore;

namespace PressInterface
{
    /// <summary>
    /// Works out how a job uses the ink wells of a press: the top wells print the front of the
    /// sheet, the bottom wells the back. The wells a job can use are the press's printing units,
    /// capped at what the application supports for the press type. On a perfecting press the
    /// front takes the units up to the perfecting unit and the back the rest; with reversing the
    /// back is printed first, so the back takes the units up to the perfecting unit.
    /// </summary>
    public class PressUtility
    {
        private readonly Press m_press;
        private readonly bool m_bIsPerfecting;
        private readonly int m_iNumTopInkWells;
        private readonly int m_iNumBottomInkWells;

        public PressUtility(Press press, int iMaxInkWells, bool bIsAppDensityOnlyMode,
            TestableApplicationOptions applicationOptions)
        {
            if (press == null)
            {
                throw new ArgumentNullException("press");
            }
            m_press = press;
            m_bIsPerfecting = press.GetPressType() != EPressType.PRESS_NONPERFECTED;
            if (m_bIsPerfecting && bIsAppDensityOnlyMode)
            {
                throw new ApplicationException(ResourceBundleATSIICore.GetResourceBundle().GetString(
                    "Perfecting presses are not supported in density only mode."));
            }

            int iInkWells = Math.Min(press.GetInkUnits(), iMaxInkWells);
            if (!m_bIsPerfecting)
            {
                m_iNumTopInkWells = iInkWells;
                return;
            }
            int iFirstSide = Math.Min(((PressSuperPerfected)press).GetPerfectingUnit(), iInkWells);
            if (press.GetPressType() == EPressType.PRESS_PERFECTING_REVERSE)
            {
                m_iNumBottomInkWells = iFirstSide;
                m_iNumTopInkWells = iInkWells - iFirstSide;
            }
            else
            {
                m_iNumTopInkWells = iFirstSide;
                m_iNumBottomInkWells = iInkWells - iFirstSide;
            }
        }

        public bool IsPerfecting()
        {
            return m_bIsPerfecting;
        }

        public int GetNumTopInkWells()
        {
            return m_iNumTopInkWells;
        }

        public int GetNumBottomInkWells()
        {
            return m_iNumBottomInkWells;
        }

        /// <summary>
        /// The 1-based location of the first ink well of the front (true) or back (false).
        /// </summary>
        public int GetStartLocationForInkWells(bool bTop)
        {
            bool bFirst = m_press.GetPressType() == EPressType.PRESS_PERFECTING_REVERSE ? !bTop : bTop;
            if (bFirst)
            {
                return 1;
            }
            return 1 + (bTop ? m_iNumBottomInkWells : m_iNumTopInkWells);
        }
    }
}
