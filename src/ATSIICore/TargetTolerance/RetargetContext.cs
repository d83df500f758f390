namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// Which patches are retargeted to the OK sheet ink well by ink well: the solids.
	/// </summary>
	public class RetargetContext
	{
		public RetargetContext()
		{
		}

		public bool IsRetargetCandidate(ColorBar.EPatchType ePatchType)
		{
			return ePatchType == ColorBar.EPatchType.SOLID;
		}
	}
}
