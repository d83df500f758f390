using LibraryUI;

namespace ATSIICore
{
	/// <summary>
	/// Asks the user for an item's name until it is a good one.
	/// </summary>
	public interface IGoodItemNameInformationShower
	{
		/// <summary>
		/// True when the user ends with a good name, false when the user cancels.
		/// </summary>
		bool Show(INameUserControl nameControl);
	}
}
