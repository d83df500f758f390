using System;

namespace ATSIICore.DefaultSettings
{
	/// <summary>
	/// The default tint percentages of a gray balance patch, as the default settings keep them;
	/// the code reads no member of it yet.
	/// </summary>
	[Serializable]
	public class GrayBalanceTintValues
	{
	}
}
