using System;
using ATSIICore.WideTolerance;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// The wide tolerance factor of one sheet side: the action and control tolerances of its
	/// patches are multiplied by it.
	/// </summary>
	[Serializable]
	public class ToleranceFactor : IWideToleranceFactor
	{
		private readonly double m_dWideTolerance;

		public ToleranceFactor(double dWideTolerance)
		{
			m_dWideTolerance = dWideTolerance;
		}

		public double GetWideTolerance()
		{
			return m_dWideTolerance;
		}
	}
}
