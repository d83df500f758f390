using System;
using System.Collections;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Keeps the AveragedCalculationItems of the sheet being measured until its zone averages are
    /// built; null after a reset.
    /// </summary>
    [Serializable]
    public class AverageCalculatedItemHolder
    {
        [NonSerialized]
        private ICollection m_averagedCalculationItems;

        public ICollection GetAveragedCalculationItems()
        {
            return m_averagedCalculationItems;
        }

        public void SetAveragedCalculationItems(ICollection averagedCalculationItems)
        {
            m_averagedCalculationItems = averagedCalculationItems;
        }

        public void ResetAverageCalculatedItems()
        {
            m_averagedCalculationItems = null;
        }
    }
}
