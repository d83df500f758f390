namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// The OK sheet state of the ink wells that a retargeted tolerance belongs to; nothing reads
	/// it yet.
	/// </summary>
	public class OKSheetInkWellState
	{
	}
}
