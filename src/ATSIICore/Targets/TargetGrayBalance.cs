/*
 * Holds the target and tolerance data for one gray-balance patch color. The internal constructor
 * is reached through TargetFactory.CreateTargetGrayBalance. It rejects a null color or any color
 * type other than GRAYTINT, picks the delta E attribute for the requested calculation, and gives
 * every tolerance property an empty TarTolData. Each property reads and writes the base class
 * indexer keyed by the stored color and one attribute type, so that color is the shared key for
 * all of them.
 */
using ATSIICore.ColorGen;
using ATSIICore.TargetTolerance;
using ColorBar;

namespace ATSIICore.Targets
{
	/// <summary>
	/// Summary description for TargetGrayBalance.
	/// </summary>
	[System.Serializable]
	public class TargetGrayBalance : Target
	{
		// Instance variables
		private TargetColor m_graybalanceColor;
		/// <summary>
		/// Attribute that the delta E getter reads. It is fixed from the delta E calculation at
		/// construction and, being readonly, never changes afterwards.
		/// </summary>
		private readonly EAttributeType m_deltaEAttType;

		// Constructors
		protected TargetGrayBalance() 
		{
		}

		internal TargetGrayBalance(TargetColor graybalanceTargetColor, EDeltaECalculation eDeltaECalculation)
		{
			if (graybalanceTargetColor == null)
			{
				throw new System.ArgumentNullException("graybalanceTargetColor");
			}

			// Any other patch type, for example a solid or a plain tint, is refused with an
			// exception that names the actual type.
			if (graybalanceTargetColor.ColorType != EPatchType.GRAYTINT)
			{
				throw new InvalidColorTypeException(string.Format("TargetGrayBalance cannot be constructed with color type [{0}].",
					graybalanceTargetColor.ColorType));
			}

			this.m_deltaEAttType = AttributeTracker.GetAttributeTypeForDeltaECalculation(eDeltaECalculation);
			// The color must be stored before the tolerance setters below run, because each setter
			// uses it as the indexer key.
			this.m_graybalanceColor = graybalanceTargetColor;

			// Seeds every tolerance entry with an empty TarTolData so that each getter has an
			// entry from the start. The delta E setter at this point fills all four delta E
			// attributes.
			this.GrayBalanceGrayBalanceTarTol = new TarTolData();
			this.GrayBalanceDeltaETarTol = new TarTolData();
			this.GrayBalanceDensity1TarTol = new TarTolData();
			this.GrayBalanceDensity2TarTol = new TarTolData();
			this.GrayBalanceDensity3TarTol = new TarTolData();
			this.GrayBalanceLTarTol = new TarTolData();
			this.GrayBalanceATarTol = new TarTolData();
			this.GrayBalanceBTarTol = new TarTolData();
			this.GrayBalanceNeutralDensityTarTol = new TarTolData();
			this.GrayBalanceDeltaEabTarTol = new TarTolData();

		}

		// Properties.  Overriding base properties
		public override ETargetType TargetType
		{
			get { return ETargetType.GRAY_BALANCE; }
		}

		public override TargetColor TargetColor
		{
			get { return m_graybalanceColor; }
		}
        
		public TarTolData GrayBalanceGrayBalanceTarTol
		{
			get { return this[m_graybalanceColor, EAttributeType.ATTRIBUTE_GRAY_BALANCE]; }
			set { this[m_graybalanceColor, EAttributeType.ATTRIBUTE_GRAY_BALANCE] = value; }
		}

        public TarTolData GrayBalanceLTarTol
		{
			get { return this[m_graybalanceColor, EAttributeType.ATTRIBUTE_L]; }
			set { this[m_graybalanceColor, EAttributeType.ATTRIBUTE_L] = value; }
		}

		public TarTolData GrayBalanceATarTol
		{
			get { return this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_A]; }
			set { this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_A] = value; }
		}

        public TarTolData GrayBalanceBTarTol
		{
			get { return this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_B]; }
			set { this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_B] = value; }
		}

		public TarTolData GrayBalanceDeltaETarTol
		{
			// Reads only the single attribute picked in the constructor, not all four that the
			// setter writes.
			get { return this[m_graybalanceColor, m_deltaEAttType]; }
			set
			{
				// The same object is stored under all four delta E attributes, so the entries
				// share one TarTolData reference. A value set here is read back as long as the
				// getter's attribute is one of these four.
				this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_DELTAE_CIE2000] = value;
				this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_DELTAE_CIE94] = value;
				this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_DELTAE_CMC] = value;
				this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_DELTAE_LAB] = value;
			}
		}

        public TarTolData GrayBalanceDensity1TarTol
		{
			get { return this[m_graybalanceColor, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1]; }
			set { this[m_graybalanceColor, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1] = value; }
		}

        public TarTolData GrayBalanceDensity2TarTol
		{
			get { return this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2]; }
			set { this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2] = value; }
		}

        public TarTolData GrayBalanceDensity3TarTol
		{
			get { return this[m_graybalanceColor, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3]; }
			set { this[m_graybalanceColor, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3] = value; }
		}

		public TarTolData GrayBalanceNeutralDensityTarTol
		{
			get { return this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY]; }
			set { this[this.m_graybalanceColor, EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY] = value; }
		}

        public TarTolData GrayBalanceDeltaEabTarTol
		{
			get { return this[m_graybalanceColor, EAttributeType.ATTRIBUTE_G7_DELTAE_AB]; }
			set { this[m_graybalanceColor, EAttributeType.ATTRIBUTE_G7_DELTAE_AB] = value; }
		}
	}
}
