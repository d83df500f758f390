/*
 * Reads the delta-E calculation setting stored on a Project and turns it into weighting factors
 * for color-difference work. GetEDEType converts the project's ATSIICore.EDeltaECalculation value
 * to the EDEType used by AlraLio.ColorEnumerations. GetDeltaE_L and GetDeltaE_C both go through
 * GetEDEType, then read the lightness or chroma factor stored on the project for that formula.
 */
#region using

using System;
using AlraLio.ColorEnumerations;

#endregion

namespace JobData
{
    public class ProjectDEUtility
    {
        private Project m_jt;

        public ProjectDEUtility(Project jt)
        {
            if(jt==null)
            {
                throw new System.ArgumentNullException("jt");
            }

            m_jt = jt;
        }

        /// <summary>
        /// Only the four listed settings convert; any other value throws ApplicationException, so a
        /// new calculation kind needs a case here too.
        /// </summary>
        public EDEType GetEDEType()
        {
            switch (m_jt.EDeltaECalculation)
            {
                case ATSIICore.EDeltaECalculation.CIE_2000:
                    return EDEType.CIE_2000;
                case ATSIICore.EDeltaECalculation.CIE_94:
                    return EDEType.CIE_94;
                case ATSIICore.EDeltaECalculation.CMC:
                    return EDEType.CMC;
                case ATSIICore.EDeltaECalculation.LABCH:
                    return EDEType.LABCH;
                default:
                    throw new System.ApplicationException("Invalid DEType");
            }
        }

        /// <summary>
        /// Because the type comes from GetEDEType, an unsupported project setting throws here as
        /// well, before any factor is read.
        /// </summary>
        public double GetDeltaE_L()
        {
            switch (GetEDEType())
            {
                case EDEType.CIE_2000:
                    return m_jt.dKLDeltaECIE2000;
                case EDEType.CIE_94:
                    return (double)m_jt.dKLDeltaECIE94;
                case EDEType.CMC:
                    return (double)m_jt.dLDeltaECMC;
                case EDEType.LABCH:
                    // LABCH has no stored lightness factor, so the caller gets 0.0 instead of a
                    // project value.
                    return 0.0;
                default:
                    throw new System.ApplicationException("Invalid DEType");
            }
        }

        /// <summary>
        /// Follows GetDeltaE_L case for case but reads the chroma factors; LABCH again yields 0.0.
        /// </summary>
        public double GetDeltaE_C()
        {
            switch (GetEDEType())
            {
                case EDEType.CIE_2000:
                    return m_jt.dKCDeltaECIE2000;
                case EDEType.CIE_94:
                    return (double)m_jt.dKCDeltaECIE94;
                case EDEType.CMC:
                    return (double)m_jt.dCDeltaECMC;
                case EDEType.LABCH:
                    return 0.0;
                default:
                    throw new System.ApplicationException("Invalid DEType");
            }
        }
    }
}
