namespace ATSIICore.Targets
{
	/// <summary>
	/// The kind of a Target, one per kind of target colour it is built on.
	/// </summary>
	public enum ETargetType
	{
		INK,
		PAPER,
		TWO_COLOR_OVERPRINT,
		THREE_COLOR_OVERPRINT,
		GRAY_BALANCE
	}
}
