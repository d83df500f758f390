/*
 * Finds the ColorKey whose stored ColorData is nearest a target by scanning every item and asking
 * the comparer for each difference. Items the comparer cannot compare are skipped; if none can be
 * compared, including an empty item array, an ApplicationException is thrown.
 */
using System;
using AlraLio;
using ATSIICore;
using AlraLio.ColorMath;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;

namespace ATSIICore.ColorLookUp
{
	/// <summary>
	/// Looks for matches.
	/// </summary>
	public class  ColorKeyFinder
	{
		private ColorKeyColorDataItem[] m_items;
		private ColorDataDeltaEComparer m_comparer;
		protected ColorKeyFinder()
		{
		}

		public ColorKeyFinder(ColorKeyColorDataItem[] items,
							  ColorDataDeltaEComparer comparer)
		{
			if (items == null)
				throw new System.ArgumentNullException("items");
			if (comparer == null)
				throw new System.ArgumentNullException("comparer");
			m_items = items;
			m_comparer = comparer;
		}

		public virtual ColorKey GetBestMatchFor(ColorData cdTarget,
												EDEType eDEType,
												double dL,
												double dC)
		{
			double dMinDE = Double.MaxValue;
			double dDE = 0;
			int iBestIdx = -1;
			for (int i = 0;i < m_items.Length; i++)
			{
				if (m_comparer.Compare(cdTarget, m_items[i].ColorData, eDEType, dL, dC, ref dDE) == true)
				{
					// Strict less-than keeps the first of equal minima: differences 2.5, skipped,
					// 1.1, 1.1 pick index 2.
					if (dDE < dMinDE)
					{
						dMinDE = dDE;
						iBestIdx = i;
					}
				}
			}
			if (iBestIdx == -1)
				throw new System.ApplicationException(ResourceBundleATSIICore.GetResourceBundle().GetString("No best match found."));

			return m_items[iBestIdx].ColorKey;;
		}
	}
	
}
