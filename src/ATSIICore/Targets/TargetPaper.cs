using System;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Targets
{
	/// <summary>
	/// The target of a paper: density, brightness, delta E and L, a, b.
	/// </summary>
	[Serializable]
	public class TargetPaper : Target
	{
		private readonly TargetColor m_targetColor;
		private readonly EAttributeType m_deltaEAttType;

		/// <summary>
		/// Internal, so code outside the assembly goes through TargetFactory. Every attribute
		/// starts with its own empty tolerance.
		/// </summary>
		internal TargetPaper(TargetColor targetColor, EDeltaECalculation eDeltaECalculation)
		{
			CheckTargetColor(targetColor, ColorBar.EPatchType.PAPER, "TargetPaper");
			m_deltaEAttType = AttributeTracker.GetAttributeTypeForDeltaECalculation(eDeltaECalculation);
			m_targetColor = targetColor;

			PaperDensityTarTol = new TarTolData();
			PaperBrightnessTarTol = new TarTolData();
			PaperDeltaETarTol = new TarTolData();
			PaperLTarTol = new TarTolData();
			PaperATarTol = new TarTolData();
			PaperBTarTol = new TarTolData();
		}

		public override ETargetType TargetType
		{
			get { return ETargetType.PAPER; }
		}

		public override TargetColor TargetColor
		{
			get { return m_targetColor; }
		}

		public TarTolData PaperDensityTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_DENSITY]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_DENSITY] = value; }
		}

		public TarTolData PaperBrightnessTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_BRIGHTNESS]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_BRIGHTNESS] = value; }
		}

		/// <summary>
		/// Reads the delta E of the formula chosen at construction; writes all four.
		/// </summary>
		public TarTolData PaperDeltaETarTol
		{
			get { return this[m_targetColor, m_deltaEAttType]; }
			set { SetDeltaETarTol(m_targetColor, value); }
		}

		public TarTolData PaperLTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_L]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_L] = value; }
		}

		public TarTolData PaperATarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_A]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_A] = value; }
		}

		public TarTolData PaperBTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_B]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_B] = value; }
		}
	}
}
