namespace ATSIICore
{
	/// <summary>
	/// Checks, before a measurement, that the paper information it needs is there.
	/// </summary>
	public interface IPaperInfoMonitor
	{
		bool CheckIfPaperInfoAvailable();
	}
}
