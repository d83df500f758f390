using System.Windows.Forms;
using ATSIICore.UI.TargetDetailPanels;

namespace ATSIICore.UI
{
	/// <summary>
	/// A control that shows panels as tabs and tells when the user asks to modify what they show.
	/// </summary>
	public interface ITabbedControl
	{
		event ModifyFiredDelegate eModifyFired;

		void AddTabPage(Control ctrl);

		void AddTabPage(Control ctrl, string title);

		/// <summary>
		/// The panels shown as tabs, in the order they were added.
		/// </summary>
		Control.ControlCollection GetTabs();

		void RemoveAllTabs();
	}
}
