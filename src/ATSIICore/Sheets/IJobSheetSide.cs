namespace ATSIICore.Sheets
{
	/// <summary>
	/// The side of the sheet a job is on, and whether the job prints both sides.
	/// </summary>
	public interface IJobSheetSide
	{
		bool IsSheetFront();
		bool IsPerfecting();
		void ToggleSheetFrontBack();
	}
}
