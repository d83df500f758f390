using System;
using System.Collections.Generic;
using ATSIICore.Standards.G7;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Targets
{
	/// <summary>
	/// The target of an ink: its solid (density, hue error, grayness, delta E and L, a, b) and a
	/// tint of the solid per tint percentage (density, dot gain, and print contrast and G7
	/// neutral tint density where they apply).
	/// </summary>
	[Serializable]
	public class TargetInk : Target
	{
		private readonly TargetColor m_solidColor;
		private readonly int[] m_arrTints;
		private readonly List<TargetColor> m_tintColors = new List<TargetColor>();
		private readonly EAttributeType m_deltaEAttType;

		/// <summary>
		/// Internal, so code outside the assembly goes through TargetFactory. Every attribute
		/// starts with its own empty tolerance; each tint is the solid at that percentage, with the
		/// solid's density response and standard.
		/// </summary>
		internal TargetInk(TargetColor solidTargetColor, int[] arrTints, EDeltaECalculation eDeltaECalculation, IValidPrintContrast validPrintContrast)
		{
			CheckTargetColor(solidTargetColor, ColorBar.EPatchType.SOLID, "TargetInk");
			if (arrTints == null)
			{
				throw new ArgumentNullException("arrTints");
			}
			if (validPrintContrast == null)
			{
				throw new ArgumentNullException("validPrintContrast");
			}
			m_deltaEAttType = AttributeTracker.GetAttributeTypeForDeltaECalculation(eDeltaECalculation);
			m_solidColor = solidTargetColor;
			m_arrTints = (int[])arrTints.Clone();

			SolidDensityTarTol = new TarTolData();
			SolidHueErrorTarTol = new TarTolData();
			SolidGraynessTarTol = new TarTolData();
			SolidDeltaETarTol = new TarTolData();
			SolidLTarTol = new TarTolData();
			SolidATarTol = new TarTolData();
			SolidBTarTol = new TarTolData();

			foreach (int iTint in m_arrTints)
			{
				TargetColor tcTint = TargetColor.CreateTint(m_solidColor.ColorName, m_solidColor.ColorGroupName,
					m_solidColor.ColorData, iTint, m_solidColor.DensityResponse, m_solidColor.StandardType);
				m_tintColors.Add(tcTint);
				this[tcTint, EAttributeType.ATTRIBUTE_DENSITY] = new TarTolData();
				this[tcTint, EAttributeType.ATTRIBUTE_DOT_GAIN] = new TarTolData();
				if (validPrintContrast.IsValidPrintContrast(iTint))
				{
					this[tcTint, EAttributeType.ATTRIBUTE_PRINT_CONTRAST] = new TarTolData();
				}
				if (G7Utility.IsValidNeutralTintPatch(tcTint))
				{
					this[tcTint, EAttributeType.ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY] = new TarTolData();
				}
			}
		}

		public override ETargetType TargetType
		{
			get { return ETargetType.INK; }
		}

		public override TargetColor TargetColor
		{
			get { return m_solidColor; }
		}

		/// <summary>
		/// The tint percentages, in the order given.
		/// </summary>
		public int[] TintPercentages
		{
			get { return (int[])m_arrTints.Clone(); }
		}

		public TarTolData SolidDensityTarTol
		{
			get { return this[m_solidColor, EAttributeType.ATTRIBUTE_DENSITY]; }
			set { this[m_solidColor, EAttributeType.ATTRIBUTE_DENSITY] = value; }
		}

		public TarTolData SolidHueErrorTarTol
		{
			get { return this[m_solidColor, EAttributeType.ATTRIBUTE_HUE_ERROR]; }
			set { this[m_solidColor, EAttributeType.ATTRIBUTE_HUE_ERROR] = value; }
		}

		public TarTolData SolidGraynessTarTol
		{
			get { return this[m_solidColor, EAttributeType.ATTRIBUTE_GRAYNESS]; }
			set { this[m_solidColor, EAttributeType.ATTRIBUTE_GRAYNESS] = value; }
		}

		/// <summary>
		/// Reads the delta E of the formula chosen at construction; writes all four.
		/// </summary>
		public TarTolData SolidDeltaETarTol
		{
			get { return this[m_solidColor, m_deltaEAttType]; }
			set { SetDeltaETarTol(m_solidColor, value); }
		}

		public TarTolData SolidLTarTol
		{
			get { return this[m_solidColor, EAttributeType.ATTRIBUTE_L]; }
			set { this[m_solidColor, EAttributeType.ATTRIBUTE_L] = value; }
		}

		public TarTolData SolidATarTol
		{
			get { return this[m_solidColor, EAttributeType.ATTRIBUTE_A]; }
			set { this[m_solidColor, EAttributeType.ATTRIBUTE_A] = value; }
		}

		public TarTolData SolidBTarTol
		{
			get { return this[m_solidColor, EAttributeType.ATTRIBUTE_B]; }
			set { this[m_solidColor, EAttributeType.ATTRIBUTE_B] = value; }
		}

		public TarTolData GetTintDensityTarTol(int iTint)
		{
			return this[GetTintColor(iTint), EAttributeType.ATTRIBUTE_DENSITY];
		}

		public void SetTintDensityTarTol(int iTint, TarTolData tarTolData)
		{
			this[GetTintColor(iTint), EAttributeType.ATTRIBUTE_DENSITY] = tarTolData;
		}

		public TarTolData GetTintDotGainTarTol(int iTint)
		{
			return this[GetTintColor(iTint), EAttributeType.ATTRIBUTE_DOT_GAIN];
		}

		public void SetTintDotGainTarTol(int iTint, TarTolData tarTolData)
		{
			this[GetTintColor(iTint), EAttributeType.ATTRIBUTE_DOT_GAIN] = tarTolData;
		}

		public TarTolData GetTintPrintContrastTarTol(int iTint)
		{
			return this[GetTintColor(iTint), EAttributeType.ATTRIBUTE_PRINT_CONTRAST];
		}

		public void SetTintPrintContrastTarTol(int iTint, TarTolData tarTolData)
		{
			this[GetTintColor(iTint), EAttributeType.ATTRIBUTE_PRINT_CONTRAST] = tarTolData;
		}

		public void SetTintNeutralDensityTarTol(int iTint, TarTolData tarTolData)
		{
			this[GetTintColor(iTint), EAttributeType.ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY] = tarTolData;
		}

		/// <summary>
		/// The first tint with the given percentage.
		/// </summary>
		private TargetColor GetTintColor(int iTint)
		{
			foreach (TargetColor tc in m_tintColors)
			{
				if (tc.TintPercent1 == iTint)
				{
					return tc;
				}
			}
			throw new ArgumentException(string.Format("The ink has no tint of [{0}] percent.", iTint), "iTint");
		}

		/// <summary>
		/// Test doubles that the target editor's tests (TargetShowerTest) build inks with.
		/// </summary>
		public class TargetInkTest
		{
			/// <summary>
			/// Counts only the 75 percent tint as a print contrast tint.
			/// </summary>
			public class ValidPrintContrastMock : IValidPrintContrast
			{
				public bool IsValidPrintContrast(int iTint)
				{
					return iTint == 75;
				}
			}
		}
	}
}
