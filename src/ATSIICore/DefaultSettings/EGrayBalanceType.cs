namespace ATSIICore.DefaultSettings
{
	/// <summary>
	/// The kind of gray balance patch whose default tint percentages are kept; the code names no
	/// member of it yet.
	/// </summary>
	public enum EGrayBalanceType
	{
	}
}
