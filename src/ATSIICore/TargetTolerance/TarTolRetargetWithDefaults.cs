namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// A retargeted solid TarTol built on a parent TarTol: it takes the parent's target and
	/// tolerances, and a zone without an OK sheet value of its own takes the parent's target.
	/// </summary>
	public class TarTolRetargetWithDefaults : TarTolRetarget
	{
		private readonly TarTol m_parentTarTol;

		public TarTolRetargetWithDefaults(TarTol parentTarTol, OKSheetState okSheetState,
			ToleranceFactor toleranceFactor, OKSheetInkWellState okSheetInkWellState, int iInkWellNumber)
			: base(GetParent(parentTarTol).GetTarTolDataClone().Target,
				parentTarTol.GetTarTolDataClone().ActionTolerance,
				parentTarTol.GetTarTolDataClone().ControlTolerance,
				okSheetState, toleranceFactor, okSheetInkWellState, iInkWellNumber)
		{
			m_parentTarTol = parentTarTol;
		}

		public override double GetTarget(int iZone)
		{
			return HasOKTarget(iZone) ? base.GetTarget(iZone) : m_parentTarTol.GetTarget(iZone);
		}

		private static TarTol GetParent(TarTol parentTarTol)
		{
			if (parentTarTol == null)
			{
				throw new System.ArgumentNullException("parentTarTol");
			}
			return parentTarTol;
		}
	}
}
