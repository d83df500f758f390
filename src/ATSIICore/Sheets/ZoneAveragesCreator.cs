using System.Collections;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Helper class used for testing and code reuse where on the fly averages is simulated based on the direct entry of relevant variables.
    /// The averages are calculated in the AveragedCalculationItem
    /// </summary>
    public class ZoneAveragesCreator
    {
        /// <summary>
        /// Key is a colour key plus attribute; value is the AveragedCalculationItem collecting zone
        /// values for that pair.
        /// </summary>
        private readonly Hashtable m_hashTColorKeyAndEAttrTypeToAverageCalcItem;

        public ZoneAveragesCreator()
        {
            m_hashTColorKeyAndEAttrTypeToAverageCalcItem = new Hashtable();
        }

        /// <returns> created zone averages from added records</returns>
        public ZoneAverages CreateZoneAverages()
        {
            ZoneAverages zoneAverages = new ZoneAverages();
            zoneAverages.AddAveragedCalculationItems(m_hashTColorKeyAndEAttrTypeToAverageCalcItem.Values);
            return zoneAverages;
        }

        /// <summary> adds a record that will be used for average calculation. Used for testing </summary>
        /// <param name="iZoneNumber"> one based zone number </param>
        /// <param name="eAttrType"> attribute </param>
        /// <param name="strColorName"> color name </param>
        /// <param name="strColorGroupName"> color group name </param>
        /// <param name="dActual"> actual value </param>
        public void AddRecord(int iZoneNumber, EAttributeType eAttrType, string strColorName, string strColorGroupName, double dActual)
        {
            // Records for the same colour, colour group and attribute share one item, so adding
            // values for the same pair again goes to that item.
            var tColorKeyAndEAttrType = AddAverageCalculationItemAndGetKey(strColorName, strColorGroupName, eAttrType);
            (m_hashTColorKeyAndEAttrTypeToAverageCalcItem[tColorKeyAndEAttrType] as AveragedCalculationItem).
                NewCalculatedZoneEvent(iZoneNumber, new AverageCalculatedValue(dActual));
        }

        private TColorKeyAndEAttribute AddAverageCalculationItemAndGetKey(string strColorName, string strColorGroupName, EAttributeType eAttrType)
        {
            // Lookup by a new key instance relies on TColorKeyAndEAttribute comparing equal by
            // value in the hashtable.
            TColorKeyAndEAttribute tColorKeyAndEAttrType = new TColorKeyAndEAttribute(new ColorKey(strColorName, strColorGroupName), eAttrType);
            if (!m_hashTColorKeyAndEAttrTypeToAverageCalcItem.ContainsKey(tColorKeyAndEAttrType))
            {
                m_hashTColorKeyAndEAttrTypeToAverageCalcItem.Add(tColorKeyAndEAttrType, new AveragedCalculationItem(tColorKeyAndEAttrType.AttrType, tColorKeyAndEAttrType.ColorKey));
            }
            return tColorKeyAndEAttrType;
        }

        /// <summary>
        /// Adds a zone event without a value for the given colour and attribute, creating the item
        /// if needed.
        /// </summary>
        public void AddNullRecord(int iZoneNumber, EAttributeType eAttrType, string strColorName, string strColorGroupName)
        {
            var tColorKeyAndEAttrType = AddAverageCalculationItemAndGetKey(strColorName, strColorGroupName, eAttrType);
            (m_hashTColorKeyAndEAttrTypeToAverageCalcItem[tColorKeyAndEAttrType] as AveragedCalculationItem).
                NewCalculatedNullZoneEvent(iZoneNumber);
        }
    }
}
