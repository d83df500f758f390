using System;
using AlraLio.Utility.Calculators;

namespace ATSIICore.TargetTolerance
{
    /// <summary>
    /// Target matching settings are used for create or predictive scan.
    /// It tells us what to measure, and what the tolerances are.
    /// This data structure does not go into DB because it
    /// is a virtual data that is always refreshed from DB.
    /// </summary>
    [Serializable]
    public class TarTolData : ICloneable
    {
        private double m_dActionTolerance;
        private double m_dControlTolerance;
        private double m_dTarget;

        /// <summary>
        /// All values start at zero.
        /// </summary>
        public TarTolData() : this(0, 0, 0)
		{
		}
		public TarTolData(double dActionTolerance, double dControlTolerance, double dTarget)
        {
			ActionTolerance = dActionTolerance;
			ControlTolerance = dControlTolerance;
			Target = dTarget;
        }

        public virtual double ActionTolerance
        {
            get
            {
                return m_dActionTolerance;
            }
            set
            {
                // Each setter rounds to two decimals, so 1.234 is stored as 1.23 and values
                // compared in Equals are already rounded.
                m_dActionTolerance = MathEx.Round(value, 2);
            }
        }

        /// <summary>
        /// Hashing stays reference-based even though Equals compares values, so equal instances can
        /// hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode ();
        }

        public virtual double ControlTolerance
        {
            get
            {
                return m_dControlTolerance;
            }
            set
            {
                m_dControlTolerance = MathEx.Round(value, 2);
            }
        }

        public virtual double Target
        {
            get
            {
                return m_dTarget;
            }
            set
            {
                m_dTarget = MathEx.Round(value, 2);
            }
        }

		// Override Equals object comparison 
		// so that we don't copy if data are the same.
		public override bool Equals(object obj)
		{
			// Comparing with null or any other type returns false.
			TarTolData oComparee = obj as TarTolData;
			if (oComparee == null)
			{
				return false;
			}
			
			//If all property values are the same, return true
			if (m_dActionTolerance != oComparee.m_dActionTolerance)
				return false;
			
			if (m_dControlTolerance != oComparee.m_dControlTolerance)
				return false;
			
			if (m_dTarget != oComparee.m_dTarget)
				return false;
			
			return true;
		}

        public override string ToString()
        {
            return "TarTolData[target=" + Target + ", "
                    + "actionTolerance=" + ActionTolerance + ", " 
                    + "controlTolerance=" + ControlTolerance + "]";
        }

		public object Clone()
		{
			// The copy goes through the setters, so it rounds again, which leaves already-rounded
			// values unchanged.
			return new TarTolData(ActionTolerance, ControlTolerance, Target);
		}
    }
}
