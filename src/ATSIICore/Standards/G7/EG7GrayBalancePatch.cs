namespace ATSIICore.Standards.G7
{
	/// <summary>
	/// The G7 gray patches: highlight contrast (HC), highlight range (HR) and shadow contrast
	/// (SC).
	/// </summary>
	public enum EG7GrayBalancePatch
	{
		INVALID = -1,
		HIGHLIGHT_CONTRAST,
		HIGHLIGHT_RANGE,
		SHADOW_CONTRAST
	}
}
