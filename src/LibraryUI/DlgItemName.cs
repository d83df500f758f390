using System.Drawing;
using System.Windows.Forms;
using ATSIICore;

namespace LibraryUI
{
	/// <summary>
	/// The dialog that asks for an item's name: a NameUserControl with OK and Cancel. Hand its
	/// NameControl to an IGoodItemNameInformationShower, which shows it until the name is good.
	/// </summary>
	public class DlgItemName : Form
	{
		private readonly NameUserControl m_nameControl;

		public DlgItemName(string title, string prompt, string name)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(344, 112);

			m_nameControl = new NameUserControl { Location = new Point(12, 8), Prompt = prompt, ItemName = name };
			Button btnOK = new Button { Text = ResourceBundleATSIICore.GetResourceBundle().GetString("OK"), DialogResult = DialogResult.OK, Location = new Point(176, 76) };
			Button btnCancel = new Button { Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(260, 76) };
			Controls.Add(m_nameControl);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		public NameUserControl NameControl
		{
			get { return m_nameControl; }
		}
	}
}
