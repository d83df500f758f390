using System;
using System.Drawing;
using System.Windows.Forms;
using ATSIICore.UI.TargetDetailPanels;

namespace ATSIICore.UI
{
	/// <summary>
	/// The target details screen: the colour name, a strip of tab buttons over the detail panels
	/// (one shown at a time) and a Modify button that asks to edit the target.
	/// </summary>
	public class PnlTarTolData : UserControl, ITabbedControl
	{
		private readonly Label m_lblColorName;
		private readonly FlowLayoutPanel m_pnlTabButtons;
		private readonly Panel m_pnlPages;
		private readonly Button m_btnModify;

		/// <summary>
		/// Fired when the user asks to modify the target shown.
		/// </summary>
		public event ModifyFiredDelegate eModifyFired;

		public PnlTarTolData()
		{
			m_lblColorName = new Label { Name = "m_lblColorName", Dock = DockStyle.Top, Height = 28 };
			m_pnlTabButtons = new FlowLayoutPanel { Name = "m_pnlTabButtons", Dock = DockStyle.Top, Height = 32 };
			m_btnModify = new Button { Name = "m_btnModify", Dock = DockStyle.Bottom, Height = 36, Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Modify") };
			m_btnModify.Click += OnModifyClick;
			m_pnlPages = new Panel { Name = "m_pnlPages", Dock = DockStyle.Fill, AutoScroll = true };
			Controls.Add(m_pnlPages);
			Controls.Add(m_btnModify);
			Controls.Add(m_pnlTabButtons);
			Controls.Add(m_lblColorName);
			Size = new Size(560, 520);
		}

		/// <summary>
		/// The name of the colour whose details are shown.
		/// </summary>
		public virtual string ColorName
		{
			set { m_lblColorName.Text = value; }
		}

		public virtual void AddTabPage(Control ctrl)
		{
			AddPage(ctrl, ctrl.Text);
		}

		/// <summary>
		/// Adds ctrl as a page with a tab button named title; the first page added is shown.
		/// </summary>
		public virtual void AddTabPage(Control ctrl, string title)
		{
			AddPage(ctrl, title);
		}

		/// <summary>
		/// Named apart from the overridable overloads, so each adds the page itself.
		/// </summary>
		private void AddPage(Control ctrl, string title)
		{
			Button btnTab = new Button { Text = title, AutoSize = true, Tag = ctrl };
			btnTab.Click += delegate { ShowPage(ctrl); };
			m_pnlTabButtons.Controls.Add(btnTab);
			ctrl.Location = new Point(0, 0);
			m_pnlPages.Controls.Add(ctrl);
			ShowPage((Control)m_pnlTabButtons.Controls[0].Tag);
		}

		/// <summary>
		/// The detail panels, in the order they were added.
		/// </summary>
		public virtual Control.ControlCollection GetTabs()
		{
			return m_pnlPages.Controls;
		}

		public virtual void RemoveAllTabs()
		{
			m_pnlTabButtons.Controls.Clear();
			m_pnlPages.Controls.Clear();
		}

		private void ShowPage(Control page)
		{
			foreach (Control ctrl in m_pnlPages.Controls)
			{
				ctrl.Visible = ctrl == page;
			}
		}

		private void OnModifyClick(object sender, EventArgs e)
		{
			ModifyFiredDelegate handler = eModifyFired;
			if (handler != null)
			{
				handler();
			}
		}
	}
}
