namespace ATSIICore.Targets
{
	/// <summary>
	/// Says which tint percentages carry a print contrast attribute.
	/// </summary>
	public interface IValidPrintContrast
	{
		bool IsValidPrintContrast(int iTint);
	}
}
