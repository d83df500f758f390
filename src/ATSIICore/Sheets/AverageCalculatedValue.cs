/*
 * Wraps a TAverageCalculatedValue built from either one double or four, and clones it by building
 * a new wrapper from the same doubles, picked by its value type.
 */
using System;

namespace ATSIICore.Sheets
{
	public class AverageCalculatedValue : ICloneable
	{
		private TAverageCalculatedValue m_value;

		public AverageCalculatedValue(double dActual1)
		{
			ActualValue = new TAverageCalculatedValue(dActual1);
		}

		public AverageCalculatedValue(double dActual1, double dActual2, double dActual3, double dActual4)
		{
			ActualValue = new TAverageCalculatedValue(dActual1, dActual2, dActual3, dActual4);
		}

		public TAverageCalculatedValue ActualValue
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}

		/// <summary>
		/// Only single and multi value types can be cloned; any other type throws.
		/// </summary>
		public object Clone()
		{
			if (ActualValue.EValueType == EAverageCalculatedValueType.SINGLE_VALUE)
			{
				return new AverageCalculatedValue(ActualValue.DValue1);
			}
			else if (ActualValue.EValueType == EAverageCalculatedValueType.MULTI_VALUE)
			{
				return new AverageCalculatedValue(ActualValue.DValue1, ActualValue.DValue2, ActualValue.DValue3, ActualValue.DValue4);
			}
			else
			{
				throw new System.ApplicationException("Unsupported EAverageCalculatedValueType.");
			}
		}
	}
}
