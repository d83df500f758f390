using System;
using System.Collections;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Stores averages per zone per color per attribute type.
    /// </summary>
    [Serializable]
    public class ZoneAverages
    {
        /// <summary>
        /// Zone number to a second hashtable keyed by TColorKeyAndEAttribute; both levels are
        /// created on demand.
        /// </summary>
        private readonly Hashtable m_zoneToHash;

        /// <summary>
        /// Constructs empty container ready to add averages into stored hash of hash with layout <br />
        /// First level is zone number to value, where value is second level hash <br />
        /// Second level is TColorKeyAndEAttribute to value <br />
        /// </summary>
        public ZoneAverages()
        {
            m_zoneToHash = new Hashtable();
        }

        /// <summary> Adds averages to zone averages. Overwrites if old data found </summary>
        /// <param name="collection"> containing AveragedCalculationItems </param>
        public virtual void AddAveragedCalculationItems(ICollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            // Each element must be an AveragedCalculationItem, otherwise the cast in the loop
            // throws InvalidCastException.
            foreach (AveragedCalculationItem item in collection)
            {
                AddAveragedCalculationItem(item);
            }
        }

        public void AddAveragedCalculationItem(AveragedCalculationItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            TColorKeyAndEAttribute pair = new TColorKeyAndEAttribute(item.ColorKey, item.EAttributeType);
            Hashtable hash = item.ZoneToAttributeMap;
            foreach (int zoneNumber in hash.Keys)
            {
                // A zone's inner table is created on first use, so only zones present in some item
                // appear here.
                if (!m_zoneToHash.Contains(zoneNumber))
                {
                    m_zoneToHash[zoneNumber] = new Hashtable();
                }
                ((Hashtable)m_zoneToHash[zoneNumber])[pair] = hash[zoneNumber];
            }
        }

        /// <param name="iZoneNumber"> one based zone number </param>
        /// <returns> a hashtable with key being TColorKeyAndEAttribute and value AverageCalculatedValue</returns>
        public virtual Hashtable GetHashtableForZoneNumber(int iZoneNumber)
        {
            // Zones with no averages have no entry, so asking for one throws instead of returning
            // an empty table.
            if (!m_zoneToHash.ContainsKey(iZoneNumber))
            {
                throw new ApplicationException("Zone number not present.");
            }
            return (Hashtable)m_zoneToHash[iZoneNumber];
        }

        /// <summary>
        /// Total of colour and attribute pairs over all zones, e.g. 2 zones with 3 pairs each give
        /// 6.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                foreach (Hashtable hash in m_zoneToHash.Values)
                {
                    count = count + hash.Count;
                }
                return count;
            }
        }
    }
}
