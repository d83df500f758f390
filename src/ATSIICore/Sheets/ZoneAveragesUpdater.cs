using System;
using System.Collections;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// The class takes the averages calculated item from the model and creates ZoneAverages from it by zone number, 
    /// by color, by attribute.  Once done it assigns the averages to its corresponding sheet.
    /// </summary>
    public class ZoneAveragesUpdater
    {
        private Sheet m_sheet;

        private readonly AverageCalculatedItemHolder m_averageCalculatedItemHolder;
        private readonly ZoneAveragesBuilder m_zoneAveragesBuilder;

        public ZoneAveragesUpdater(AverageCalculatedItemHolder averageCalculatedItemHolder,  ZoneAveragesBuilder zoneAveragesBuilder)
        {
            // Neither argument is checked for null; a null fails only when UpdateZoneAverages
            // runs.
            m_averageCalculatedItemHolder = averageCalculatedItemHolder;
            m_zoneAveragesBuilder = zoneAveragesBuilder;
        }

        public void SetSheet(Sheet sheet)
        {
            m_sheet = sheet;
        }

        /// <summary>
        /// This will create the averages based on the averaged calculation items gotten from the holder
        /// and assign them to the sheet.
        /// </summary>
        public void UpdateZoneAverages(int iMinPrintedZone, int iMaxPrintedZone)
        {
            if (m_sheet == null)
            {
                throw new ApplicationException("No Sheet was set");
            }
            ICollection averageCalculatedItems = m_averageCalculatedItemHolder.GetAveragedCalculationItems();
            // When the holder has no items, the sheet keeps whatever averages it had before.
            if (averageCalculatedItems != null)
            {                
                ZoneAverages zoneAverages = m_zoneAveragesBuilder.CreateZoneAverages();
                zoneAverages.AddAveragedCalculationItems(averageCalculatedItems);
                // A new container is built each time, so the sheet's previous averages are
                // replaced, not merged.
                m_sheet.ZoneAverages = zoneAverages;
            }
        }
    }
}
