using System.Windows.Forms;

namespace ATSIICore.Connection.Handheld
{
	/// <summary>
	/// Opens the handheld connection dialog.
	/// </summary>
	public interface IHandheldConnectionLauncher
	{
		void Launch(IWin32Window owner);

		/// <summary>
		/// Whether the dialog is the Capricorn one.
		/// </summary>
		bool IsCapricorn();
	}
}
