namespace ATSIICore.WideTolerance
{
	/// <summary>
	/// The factor a sheet side's tolerances are widened by.
	/// </summary>
	public interface IWideToleranceFactor
	{
		double GetWideTolerance();
	}
}
