using System;
using ColorBar;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Decides from the ink key on/off status whether a measured patch still counts: a patch is
    /// disabled once the key of its zone is switched off for any ink well it is printed with.
    /// Before Init every patch that is used counts.
    /// </summary>
    [Serializable]
    public class PatchEnabler
    {
        [NonSerialized]
        private InkWellKeyStatusTracker m_inkWellKeyStatusTracker;

        public void Init(InkWellKeyStatusTracker inkWellKeyStatusTracker)
        {
            m_inkWellKeyStatusTracker = inkWellKeyStatusTracker;
        }

        /// <param name="ePatchType">type of the patch; an unused position never counts</param>
        /// <param name="iarrInkWells">one-based ink wells of the patch, -1 where unused</param>
        /// <param name="iZoneNumber">one-based zone (ink key) of the patch</param>
        public bool IsPatchEnabled(EPatchType ePatchType, int[] iarrInkWells, int iZoneNumber)
        {
            if (ePatchType == EPatchType.NOT_USED)
            {
                return false;
            }
            if (m_inkWellKeyStatusTracker == null || iarrInkWells == null)
            {
                return true;
            }
            foreach (int iInkWell in iarrInkWells)
            {
                if (iInkWell > 0 && !m_inkWellKeyStatusTracker.IsEnabled(iInkWell, iZoneNumber))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
