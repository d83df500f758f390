using ATSIICore.Exceptions;

namespace ATSIICore
{
    ///<summary>
    ///This class is used to hold the parameters for the DeltaE calculations.  These parameters are sent from
    /// the configuration controller.
    ///</summary>
    public class DeltaEParameters : IDeltaEParameters
    {
        /// <summary>
        /// Which method was selected for the computation of Delta E..
        /// </summary>
        private EDeltaECalculation m_eDeltaECalc;

        /// <summary>
        /// The 'L' parameter used in the CMC calculation.
        /// </summary>
        private double m_dLDeltaECMC;

        /// <summary>
        /// The 'C' parameter used in the CMC calculation.
        /// </summary>
        private double m_dCDeltaECMC;

        /// <summary>
        /// The 'L' parameter used in the CIE94 calculation.
        /// </summary>
        private double m_dLDeltaECIE94;

        /// <summary>
        /// The 'C' parameter used in the CIE94 calculation.
        /// </summary>
        private double m_dCDeltaECIE94;

        /// <summary>
        /// The LDeltaE parameter used in the CIE2000 calculation.
        /// </summary>
        private double m_dLDeltaECIE2000;

        /// <summary>
        /// The CDeltaE parameter used in the CIE2000 dieltaE calculation.
        /// </summary>
        private double m_dCDeltaECIE2000;

        /// <summary>
        /// Creates the parameters from the passed values.
        /// </summary>
        public DeltaEParameters(EDeltaECalculation eDeltaECalc, double dLDeltaECMC, double dCLDeltaECMC,
                                double dLDeltaECIE94, double dCDeltaECIE94, double dLDeltaECIE2000,
                                double dCDeltaECIE2000)
        {
            // Values are stored as given, with no range check, so any double the config controller
            // sends passes through unchanged.
            m_eDeltaECalc = eDeltaECalc;
            m_dLDeltaECMC = dLDeltaECMC;
            // The CMC 'C' argument is named dCLDeltaECMC, yet it feeds the CMC 'C' field; keep the
            // argument order in step with callers.
            m_dCDeltaECMC = dCLDeltaECMC;
            m_dLDeltaECIE94 = dLDeltaECIE94;
            m_dCDeltaECIE94 = dCDeltaECIE94;
            m_dLDeltaECIE2000 = dLDeltaECIE2000;
            m_dCDeltaECIE2000 = dCDeltaECIE2000;
        }

        /// <summary>
        /// Returns the method chosen at construction; the six weighting getters below are read
        /// regardless of which method this names.
        /// </summary>
        public EDeltaECalculation GetDefaultDeltaECalculation()
        {
            return m_eDeltaECalc;
        }

        public double GetLDeltaECMC()
        {
            return m_dLDeltaECMC;
        }

        public double GetCDeltaECMC()
        {
            return m_dCDeltaECMC;
        }

        public double GetLDeltaECIE94()
        {
            return m_dLDeltaECIE94;
        }

        public double GetCDeltaECIE94()
        {
            return m_dCDeltaECIE94;
        }

        public double GetLDeltaECIE2000()
        {
            return m_dLDeltaECIE2000;
        }

        public double GetCDeltaECIE2000()
        {
            return m_dCDeltaECIE2000;
        }
    }
}
