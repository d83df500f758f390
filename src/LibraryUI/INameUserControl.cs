using System.Windows.Forms;

namespace LibraryUI
{
	/// <summary>
	/// The control where the user types an item's name, on the form that asks for it.
	/// </summary>
	public interface INameUserControl
	{
		string ItemName { get; }

		/// <summary>
		/// The form the control sits on.
		/// </summary>
		Form ParentForm { get; }

		/// <summary>
		/// Marks the name, so the user sees which one was refused and can type over it.
		/// </summary>
		void HighlightName();
	}
}
