using System;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Targets
{
	/// <summary>
	/// The target of a three colour overprint (a GRAYSOLID colour): density, hue error, grayness, delta E and L, a, b.
	/// </summary>
	[Serializable]
	public class Target3ColorOverprint : Target
	{
		private readonly TargetColor m_targetColor;
		private readonly EAttributeType m_deltaEAttType;

		/// <summary>
		/// Internal, so code outside the assembly goes through TargetFactory. Every attribute
		/// starts with its own empty tolerance.
		/// </summary>
		internal Target3ColorOverprint(TargetColor targetColor, EDeltaECalculation eDeltaECalculation)
		{
			CheckTargetColor(targetColor, ColorBar.EPatchType.GRAYSOLID, "Target3ColorOverprint");
			m_deltaEAttType = AttributeTracker.GetAttributeTypeForDeltaECalculation(eDeltaECalculation);
			m_targetColor = targetColor;

			ThreeColorOverprintDensityTarTol = new TarTolData();
			ThreeColorOverprintHueErrorTarTol = new TarTolData();
			ThreeColorOverprintGraynessTarTol = new TarTolData();
			ThreeColorOverprintDeltaETarTol = new TarTolData();
			ThreeColorOverprintLTarTol = new TarTolData();
			ThreeColorOverprintATarTol = new TarTolData();
			ThreeColorOverprintBTarTol = new TarTolData();
		}

		public override ETargetType TargetType
		{
			get { return ETargetType.THREE_COLOR_OVERPRINT; }
		}

		public override TargetColor TargetColor
		{
			get { return m_targetColor; }
		}

		public TarTolData ThreeColorOverprintDensityTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_DENSITY]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_DENSITY] = value; }
		}

		public TarTolData ThreeColorOverprintHueErrorTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_HUE_ERROR]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_HUE_ERROR] = value; }
		}

		public TarTolData ThreeColorOverprintGraynessTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_GRAYNESS]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_GRAYNESS] = value; }
		}

		/// <summary>
		/// Reads the delta E of the formula chosen at construction; writes all four.
		/// </summary>
		public TarTolData ThreeColorOverprintDeltaETarTol
		{
			get { return this[m_targetColor, m_deltaEAttType]; }
			set { SetDeltaETarTol(m_targetColor, value); }
		}

		public TarTolData ThreeColorOverprintLTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_L]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_L] = value; }
		}

		public TarTolData ThreeColorOverprintATarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_A]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_A] = value; }
		}

		public TarTolData ThreeColorOverprintBTarTol
		{
			get { return this[m_targetColor, EAttributeType.ATTRIBUTE_B]; }
			set { this[m_targetColor, EAttributeType.ATTRIBUTE_B] = value; }
		}
	}
}
