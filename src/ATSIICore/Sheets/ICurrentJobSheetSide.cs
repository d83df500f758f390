namespace ATSIICore.Sheets
{
	/// <summary>
	/// Marks the sheet side of the job now open; nothing is called through it yet.
	/// </summary>
	public interface ICurrentJobSheetSide
	{
	}
}
