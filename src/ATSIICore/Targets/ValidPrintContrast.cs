namespace ATSIICore.Targets
{
	/// <summary>
	/// Print contrast is measured on the tint of the percentage the default settings name.
	/// </summary>
	public class ValidPrintContrast : IValidPrintContrast
	{
		private int m_iPrintContrastTint;

		public ValidPrintContrast(int iPrintContrastTint)
		{
			m_iPrintContrastTint = iPrintContrastTint;
		}

		public bool IsValidPrintContrast(int iTint)
		{
			return iTint == m_iPrintContrastTint;
		}
	}
}
