using System;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Targets
{
	/// <summary>
	/// The target of a two colour overprint: density, hue error, grayness, trapping, delta E and L, a, b.
	/// </summary>
	[Serializable]
	public class TargetOverprint : Target
	{
		private readonly TargetColor m_targetColor;
		private readonly EAttributeType m_deltaEAttType;

		/// <summary>
		/// Internal, so code outside the assembly goes through TargetFactory. Every attribute
		/// starts with its own empty tolerance.
		/// </summary>
		internal TargetOverprint(TargetColor targetColor, EDeltaECalculation eDeltaECalculation)
		{
			CheckTargetColor(targetColor, ColorBar.EPatchType.OVERPRINT, "TargetOverprint");
			m_deltaEAttType = AttributeTracker.GetAttributeTypeForDeltaECalculation(eDeltaECalculation);
			m_targetColor = targetColor;

			OverprintDensityTarTol = new TarTolData();
			OverprintHueErrorTarTol = new TarTolData();
			OverprintGraynessTarTol = new TarTolData();
			OverprintTrapTarTol = new TarTolData();
			OverprintDeltaETarTol = new TarTolData();
			OverprintLTarTol = new TarTolData();
			OverprintATarTol = new TarTolData();
			OverprintBTarTol = new TarTolData();
		}

		public override ETargetType TargetType
		{
			get { return ETargetType.TWO_COLOR_OVERPRINT; }
		}

		public override TargetColor TargetColor
		{
			get { return m_targetColor; }
		}

		public TarTolData OverprintDensityTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_DENSITY]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_DENSITY] = value; }
		}

		public TarTolData OverprintHueErrorTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_HUE_ERROR]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_HUE_ERROR] = value; }
		}

		public TarTolData OverprintGraynessTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_GRAYNESS]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_GRAYNESS] = value; }
		}

		public TarTolData OverprintTrapTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_TRAPPING]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_TRAPPING] = value; }
		}

		/// <summary>
		/// Reads the delta E of the formula chosen at construction; writes all four.
		/// </summary>
		public TarTolData OverprintDeltaETarTol
		{
			get { return this[m_targetColor, m_deltaEAttType]; }
			set { SetDeltaETarTol(m_targetColor, value); }
		}

		public TarTolData OverprintLTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_L]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_L] = value; }
		}

		public TarTolData OverprintATarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_A]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_A] = value; }
		}

		public TarTolData OverprintBTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_B]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_B] = value; }
		}
	}
}
