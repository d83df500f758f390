using System;
using System.Collections.Generic;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Targets
{
	/// <summary>
	/// A target: the target colours of one patch kind, each with a target and tolerances
	/// (TarTolData) per attribute. Targets are built only through the Create* factories and
	/// TargetFactory.
	/// </summary>
	[Serializable]
	public abstract class Target
	{
		/// <summary>
		/// The target colours in the order they were added, and the TarTolData of each per
		/// attribute. Colours are told apart by reference.
		/// </summary>
		private readonly List<TargetColor> m_targetColors = new List<TargetColor>();
		private readonly List<SortedDictionary<EAttributeType, TarTolData>> m_tarTols = new List<SortedDictionary<EAttributeType, TarTolData>>();

		protected Target()
		{
		}

		public abstract ETargetType TargetType { get; }

		/// <summary>
		/// The colour the target is named after: the solid of an ink, the paper, the overprint or
		/// the gray.
		/// </summary>
		public abstract TargetColor TargetColor { get; }

		public static TargetInk CreateTargetInk(TargetColor solidTargetColor, int[] arrTints, EDeltaECalculation eDeltaECalculation, IValidPrintContrast validPrintContrast)
		{
			return new TargetInk(solidTargetColor, arrTints, eDeltaECalculation, validPrintContrast);
		}

		public static TargetPaper CreateTargetPaper(TargetColor paperTargetColor, EDeltaECalculation eDeltaECalculation)
		{
			return new TargetPaper(paperTargetColor, eDeltaECalculation);
		}

		public static TargetOverprint CreateTargetOverprint(TargetColor overprintTargetColor, EDeltaECalculation eDeltaECalculation)
		{
			return new TargetOverprint(overprintTargetColor, eDeltaECalculation);
		}

		public static Target3ColorOverprint CreateTarget3ColorOverprint(TargetColor overprintTargetColor, EDeltaECalculation eDeltaECalculation)
		{
			return new Target3ColorOverprint(overprintTargetColor, eDeltaECalculation);
		}

		public static TargetGrayBalance CreateTargetGrayBalance(TargetColor graybalanceTargetColor, EDeltaECalculation eDeltaECalculation)
		{
			return new TargetGrayBalance(graybalanceTargetColor, eDeltaECalculation);
		}

		/// <summary>
		/// The TarTolData of one attribute of one of this target's colours. Setting an attribute
		/// the colour does not have yet adds it; getting one it does not have throws.
		/// </summary>
		public TarTolData this[TargetColor tc, EAttributeType eAttributeType]
		{
			get
			{
				TarTolData tarTolData;
				if (!GetTarTols(tc).TryGetValue(eAttributeType, out tarTolData))
				{
					throw new InvalidAttributeTypeException(string.Format("{0} has no attribute [{1}] in this target.", tc, eAttributeType));
				}
				return tarTolData;
			}
			set
			{
				if (tc == null)
				{
					throw new ArgumentNullException("tc");
				}
				int iIndex = IndexOf(tc);
				if (iIndex < 0)
				{
					m_targetColors.Add(tc);
					m_tarTols.Add(new SortedDictionary<EAttributeType, TarTolData>());
					iIndex = m_targetColors.Count - 1;
				}
				m_tarTols[iIndex][eAttributeType] = value;
			}
		}

		public TarTolData GetTarTolData(TargetColor tc, EAttributeType eAttributeType)
		{
			return this[tc, eAttributeType];
		}

		/// <summary>
		/// This target's colours, in a new list.
		/// </summary>
		public IEnumerable<TargetColor> GetTargetColors()
		{
			return new List<TargetColor>(m_targetColors);
		}

		/// <summary>
		/// The attributes one of this target's colours has, in a new list.
		/// </summary>
		public IEnumerable<EAttributeType> GetAttributeTypes(TargetColor tc)
		{
			return new List<EAttributeType>(GetTarTols(tc).Keys);
		}

		private int IndexOf(TargetColor tc)
		{
			for (int i = 0; i < m_targetColors.Count; i++)
			{
				if (ReferenceEquals(m_targetColors[i], tc))
				{
					return i;
				}
			}
			return -1;
		}

		private SortedDictionary<EAttributeType, TarTolData> GetTarTols(TargetColor tc)
		{
			if (tc == null)
			{
				throw new ArgumentNullException("tc");
			}
			int iIndex = IndexOf(tc);
			if (iIndex < 0)
			{
				throw new ArgumentException(string.Format("{0} is not a colour of this target.", tc), "tc");
			}
			return m_tarTols[iIndex];
		}

		/// <summary>
		/// Stores one TarTolData under all four delta E attributes, so the tolerance stays when
		/// the formula changes.
		/// </summary>
		protected void SetDeltaETarTol(TargetColor tc, TarTolData value)
		{
			this[tc, EAttributeType.ATTRIBUTE_DELTAE_CIE2000] = value;
			this[tc, EAttributeType.ATTRIBUTE_DELTAE_CIE94] = value;
			this[tc, EAttributeType.ATTRIBUTE_DELTAE_CMC] = value;
			this[tc, EAttributeType.ATTRIBUTE_DELTAE_LAB] = value;
		}

		/// <summary>
		/// Throws unless the colour is given and is of the patch type this target is built on.
		/// </summary>
		protected static void CheckTargetColor(TargetColor tc, ColorBar.EPatchType ePatchType, string strTargetName)
		{
			if (tc == null)
			{
				throw new ArgumentNullException("tc");
			}
			if (tc.ColorType != ePatchType)
			{
				throw new InvalidColorTypeException(string.Format("{0} cannot be constructed with color type [{1}].", strTargetName, tc.ColorType));
			}
		}
	}
}
