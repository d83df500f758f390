using System;

namespace ATSIICore
{
    /// <summary>
    /// This class is used to convert from the names of the different methods for computing Delta E.  It also translates from
    /// Enumerated types to strings.  Together this class and the Enumerated types provide a convenient type-safe way to
    /// deal with these methods.
    /// </summary>
    public class DeltaECalculationNameConverter
    {
        /// <summary>
        /// Constant value returned by the config controller if this is the computational method used.
        /// </summary>
        private const string CIE_2000 = "CIE 2000";

        /// <summary>
        /// Constant value returned by the config controller if this is the computational method used.
        /// </summary>
        private const string CIE_94 = "CIE 94";

        /// <summary>
        /// Constant value returned by the config controller if this is the computational method used.
        /// </summary>
        private const string CMC = "CMC";

        /// <summary>
        /// Constant value returned by the config controller if this is the computational method used.
        /// </summary>
        private const string LABCH = "CIE L*a*b*";

        /// <summary>
        /// Converts the passed String to an EDeltaECalculation.
        /// </summary>
        /// <param name="sDeltaE">The string to convert into an EDeltaECalculation object.  Must be equal to
        /// CIE 94, CIE 2000, CMC or L*a*b* and can be mixed case.</param>
        /// <returns></returns>
        public static EDeltaECalculation GetDeltaCalculationFromString(String sDeltaE)
        {
            // Check if different than null.
            if (sDeltaE == null)
            {
                // A null name throws, while any other unknown string falls through to LABCH below.
                throw new ArgumentNullException("sDeltaE");
            }

            // Convert to upper case.
            sDeltaE = sDeltaE.ToUpper();

            // Test all the possible cases.
            if (CIE_94.Equals(sDeltaE))
            {
                // The constants are compared against an upper-cased input, so "cie 94" matches,
                // but the constants must themselves stay upper case to ever match.
                return EDeltaECalculation.CIE_94;
            }
            if (CIE_2000.Equals(sDeltaE))
            {
                return EDeltaECalculation.CIE_2000;
            }
            if (CMC.Equals(sDeltaE))
            {
                return EDeltaECalculation.CMC;
            }
            // Any unmatched text, including "CIE L*a*b*" after upper-casing to "CIE L*A*B*", maps
            // to LABCH, so this is the default for unknown input.
            return EDeltaECalculation.LABCH;
        }

        /// <summary>
        /// This method converts an ENUM into a sring for Delta E Calc.
        /// </summary>
        /// <param name="DECalc"></param>
        /// <returns></returns>
        public static string GetDeltaEStringFromEnum(EDeltaECalculation DECalc)
        {
            // Round trips are not exact for LABCH: this returns "CIE L*a*b*", which parses back
            // only through the default branch.
            switch (DECalc)
            {
                case EDeltaECalculation.CIE_94:
                    return CIE_94;
                case EDeltaECalculation.CIE_2000:
                    return CIE_2000;

                case EDeltaECalculation.CMC:
                    return CMC;

                case EDeltaECalculation.LABCH:
                    return LABCH;
            }
            //An invalid value has been passed in
            throw new ArgumentException("Invalid Delta E value.");
        }
    }
}
