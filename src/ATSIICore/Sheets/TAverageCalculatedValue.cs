/*
 * Holds either one value or four to pass into average calculated items. EValueType records which
 * constructor built it and cannot change afterwards.
 */
using System;

namespace ATSIICore.Sheets
{
	/// <summary> Store the data to be flushed into average calculated item objects </summary>
	public struct TAverageCalculatedValue
	{
        private readonly EAverageCalculatedValueType m_EValueType;
		public double DValue1;
		public double DValue2;
		public double DValue3;
        public double DValue4;

        public EAverageCalculatedValueType EValueType
        {
            get { return m_EValueType; }
        }

	    public TAverageCalculatedValue(double dValue1)
        {
            m_EValueType = EAverageCalculatedValueType.SINGLE_VALUE;
            DValue1 = dValue1;
            // The unused fields are set to NaN rather than zero, so a reader of DValue2 to DValue4
            // on a single value gets NaN.
            DValue2 = Double.NaN;
            DValue3 = Double.NaN;
            DValue4 = Double.NaN;
        }

	    public TAverageCalculatedValue(double dValue1, double dValue2, double dValue3, double dValue4)
        {
            m_EValueType = EAverageCalculatedValueType.MULTI_VALUE;
            DValue1 = dValue1;
            DValue2 = dValue2;
            DValue3 = dValue3;
            DValue4 = dValue4;
	    }

        public override String ToString()
        {
            // A single value prints only DValue1, so new TAverageCalculatedValue(2.5) gives
            // "DValue1=2.5".
            if (EValueType == EAverageCalculatedValueType.SINGLE_VALUE)
                return String.Format("DValue1={0}", DValue1);
            else
                return String.Format("DValue1={0}, DValue2={1}, DValue3={2}, DValue4={3}", DValue1, DValue2, DValue3, DValue4);
        }

    }
}
