using System;

namespace GenericGUI
{
	/// <summary>
	/// The message boxes and the wait dialog that a presenter shows.
	/// </summary>
	public interface IShowerWait
	{
		void PopupErrorMessageBox(Exception ex);

		void PopupMessageBoxWithTitle(string message, string title);

		void ShowWaitDialog(ILongTask task, object argument, string caption);
	}
}
