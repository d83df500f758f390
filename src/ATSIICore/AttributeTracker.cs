using System;

namespace ATSIICore
{
	/// <summary>
	/// Ties the delta E formulas to their attribute types.
	/// </summary>
	[Serializable]
	public class AttributeTracker
	{
		public AttributeTracker()
		{
		}

		/// <summary>
		/// The attribute that holds the delta E of the given formula. There is none for
		/// DELTA_E_NOT_SPECIFIED.
		/// </summary>
		public static EAttributeType GetAttributeTypeForDeltaECalculation(EDeltaECalculation eDeltaECalculation)
		{
			switch (eDeltaECalculation)
			{
				case EDeltaECalculation.LABCH:
					return EAttributeType.ATTRIBUTE_DELTAE_LAB;
				case EDeltaECalculation.CIE_94:
					return EAttributeType.ATTRIBUTE_DELTAE_CIE94;
				case EDeltaECalculation.CMC:
					return EAttributeType.ATTRIBUTE_DELTAE_CMC;
				case EDeltaECalculation.CIE_2000:
					return EAttributeType.ATTRIBUTE_DELTAE_CIE2000;
				default:
					throw new ArgumentException(string.Format("No attribute for delta E calculation [{0}].", eDeltaECalculation));
			}
		}

		/// <summary>
		/// True for the four delta E attributes, one per formula.
		/// </summary>
		public static bool IsDeltaEAttributeType(EAttributeType eAttributeType)
		{
			return eAttributeType == EAttributeType.ATTRIBUTE_DELTAE_LAB
				|| eAttributeType == EAttributeType.ATTRIBUTE_DELTAE_CIE94
				|| eAttributeType == EAttributeType.ATTRIBUTE_DELTAE_CMC
				|| eAttributeType == EAttributeType.ATTRIBUTE_DELTAE_CIE2000;
		}
	}
}
