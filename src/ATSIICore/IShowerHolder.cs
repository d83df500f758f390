using GenericGUI;

namespace ATSIICore
{
	/// <summary>
	/// Gives the shower that dialogs of the instrument are shown with.
	/// </summary>
	public interface IShowerHolder
	{
		ShowerWaitDialog Shower { get; }
	}
}
