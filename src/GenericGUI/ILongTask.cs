namespace GenericGUI
{
	/// <summary>
	/// Work that takes a while, run by ShowerWaitDialog.ShowWaitDialog on a worker thread while a
	/// wait dialog is shown.
	/// </summary>
	public interface ILongTask
	{
		/// <summary>
		/// Does the work; argument is the one given to ShowWaitDialog. An exception ends the wait
		/// and is thrown again from ShowWaitDialog.
		/// </summary>
		void DoTask(object argument);
	}
}
