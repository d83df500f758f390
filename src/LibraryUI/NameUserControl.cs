using System.Drawing;
using System.Windows.Forms;

namespace LibraryUI
{
	/// <summary>
	/// A prompt and the box where the user types an item's name.
	/// </summary>
	public class NameUserControl : UserControl, INameUserControl
	{
		private readonly Label m_lblPrompt;
		private readonly TextBox m_txtName;

		public NameUserControl()
		{
			m_lblPrompt = new Label { AutoSize = true, Location = new Point(0, 4) };
			m_txtName = new TextBox { Location = new Point(0, 28), Width = 320, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
			Size = new Size(320, 56);
			Controls.Add(m_lblPrompt);
			Controls.Add(m_txtName);
		}

		public string Prompt
		{
			get { return m_lblPrompt.Text; }
			set { m_lblPrompt.Text = value; }
		}

		public string ItemName
		{
			get { return m_txtName.Text; }
			set { m_txtName.Text = value; }
		}

		public void HighlightName()
		{
			// Focus comes first: a TextBox hides its selection while unfocused, so SelectAll alone
			// would mark the name without showing it.
			m_txtName.Focus();
			m_txtName.SelectAll();
		}
	}
}
