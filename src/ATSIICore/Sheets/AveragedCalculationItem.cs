using System;
using System.Collections;

namespace ATSIICore.Sheets
{
	public class AveragedCalculationItem
	{
		private EAttributeType  m_eAttr;
		private ColorKey        m_tCk;

		private Hashtable m_mapZoneToAttribute;

		public AveragedCalculationItem(EAttributeType eAttr, ColorKey ck)
		{
			m_eAttr = eAttr;
			m_tCk   = ck;
			Reset();
		}

		// Protected Constructor for Derived Class Usage
		//
		protected AveragedCalculationItem()
		{
		}

		public EAttributeType EAttributeType
		{
			get {return m_eAttr;}
		}

		public ColorKey ColorKey
		{
			get {return m_tCk;}
		}

		/// <summary>
		/// Throws if Reset was never called, as happens for a derived class built through the
		/// protected constructor.
		/// </summary>
		public Hashtable ZoneToAttributeMap
		{
			get
			{
				if (m_mapZoneToAttribute == null)
				{
					throw new System.ApplicationException("Map was not yet created.");
				}
				return m_mapZoneToAttribute;
			}
		}

		/// <summary>
		/// Drops every stored zone result by replacing the whole table.
		/// </summary>
		public virtual void Reset()
		{
			m_mapZoneToAttribute = new Hashtable();
		}

		/// <summary>
		/// A repeated zone number overwrites the earlier result instead of adding a second one.
		/// </summary>
		public void NewCalculatedZoneEvent(int iZoneNumber, AverageCalculatedValue acv)
		{
			ZoneToAttributeMap[iZoneNumber] = acv;
		}

		/// <summary>
		/// If this event is reached, it is used to indicate that preceding
		/// zones (if any) did not yield a calculated value,
		/// </summary>
		public void NewCalculatedNullZoneEvent(int iZoneNumber)
		{
			// Stores a null entry, so the zone counts as present in the table while having no
			// result.
			NewCalculatedZoneEvent(iZoneNumber, null);
		}

	}
}
