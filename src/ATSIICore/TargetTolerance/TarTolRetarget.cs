namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// The widened TarTol of a patch that is retargeted to the OK sheet, tied to its ink well.
	/// </summary>
	public class TarTolRetarget : TarTolWideTolerance
	{
		private readonly OKSheetInkWellState m_okSheetInkWellState;
		private readonly int m_iInkWellNumber;

		public TarTolRetarget(double dTarget, double dActionTolerance, double dControlTolerance,
			OKSheetState okSheetState, ToleranceFactor toleranceFactor,
			OKSheetInkWellState okSheetInkWellState, int iInkWellNumber)
			: base(dTarget, dActionTolerance, dControlTolerance, okSheetState, toleranceFactor)
		{
			m_okSheetInkWellState = okSheetInkWellState;
			m_iInkWellNumber = iInkWellNumber;
		}
	}
}
