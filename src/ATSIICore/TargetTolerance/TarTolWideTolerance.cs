namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// A TarTol whose action and control tolerances are widened by its sheet side's wide
	/// tolerance factor.
	/// </summary>
	public class TarTolWideTolerance : TarTol
	{
		private readonly ToleranceFactor m_toleranceFactor;

		public TarTolWideTolerance(double dTarget, double dActionTolerance, double dControlTolerance,
			OKSheetState okSheetState, ToleranceFactor toleranceFactor)
			: base(dTarget, dActionTolerance, dControlTolerance, okSheetState)
		{
			if (toleranceFactor == null)
			{
				throw new System.ArgumentNullException("toleranceFactor");
			}
			m_toleranceFactor = toleranceFactor;
		}

		public override double ActionToleranceMax
		{
			get { return base.ActionToleranceMax * m_toleranceFactor.GetWideTolerance(); }
		}

		public override double ControlToleranceMax
		{
			get { return base.ControlToleranceMax * m_toleranceFactor.GetWideTolerance(); }
		}
	}
}
