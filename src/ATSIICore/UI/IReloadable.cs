namespace ATSIICore.UI
{
	/// <summary>
	/// A panel that shows a target and can show it again after the target changed.
	/// </summary>
	public interface IReloadable
	{
		/// <summary>
		/// Shows again the values of the target the panel holds.
		/// </summary>
		void Reload();
	}
}
