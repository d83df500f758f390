using System;

namespace ATSIICore
{
    /// <summary>
    /// The colour attributes a job or project tracks, and which attribute each delta E formula
    /// is shown as.
    /// </summary>
    [Serializable]
    public class AttributeTracker
    {
        /// <summary>
        /// The delta E attribute of a formula; the unspecified formula has none.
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
                    return EAttributeType.ATTRIBUTE_INVALID;
            }
        }

        /// <summary>
        /// The attribute is one of the four delta E formulas.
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
