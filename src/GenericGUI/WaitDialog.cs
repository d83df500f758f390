using System.Drawing;
using System.Windows.Forms;

namespace GenericGUI
{
	/// <summary>
	/// The dialog shown while a long task runs: its caption and a moving bar. The user cannot
	/// close it; the shower closes it when the task ends.
	/// </summary>
	internal class WaitDialog : Form
	{
		public WaitDialog(string caption)
		{
			Text = caption;
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			ClientSize = new Size(360, 90);
			Controls.Add(new Label { Text = caption, Location = new Point(12, 12), Size = new Size(336, 30) });
			Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 50), Size = new Size(336, 24) });
		}
	}
}
