using System;
using System.Drawing;
using System.Windows.Forms;
using ATSIICore.Targets;

namespace ColorLibrary.UI
{
	/// <summary>
	/// The colour libraries, the colours of the one selected, and a "Colour not used" button; the
	/// controller fills the lists and fires the colour picked.
	/// </summary>
	public class ColorLibraryUserControl : UserControl
	{
		public delegate void TargetColorSelectedEventHandler(TargetColor tc);
		public delegate void ColorNotUsedEventHandler();

		public virtual event TargetColorSelectedEventHandler eTargetColorSelectedEventHandler;
		public virtual event ColorNotUsedEventHandler eColorNotUsedEventHandler;

		private readonly ListBox m_lstLibraries = new ListBox();
		private readonly ListBox m_lstColors = new ListBox();
		private readonly Button m_btnColorNotUsed = new Button();

		public ColorLibraryUserControl()
		{
			Size = new Size(420, 300);
			m_lstLibraries.Name = "m_lstLibraries";
			m_lstLibraries.Bounds = new Rectangle(0, 0, 200, 260);
			m_lstColors.Name = "m_lstColors";
			m_lstColors.Bounds = new Rectangle(210, 0, 200, 260);
			m_btnColorNotUsed.Name = "m_btnColorNotUsed";
			m_btnColorNotUsed.Text = "Colour not used";
			m_btnColorNotUsed.Bounds = new Rectangle(0, 266, 200, 30);
			m_btnColorNotUsed.Click += delegate
			{
				if (eColorNotUsedEventHandler != null)
				{
					eColorNotUsedEventHandler();
				}
			};
			Controls.Add(m_lstLibraries);
			Controls.Add(m_lstColors);
			Controls.Add(m_btnColorNotUsed);
		}

		/// <summary>
		/// The colour libraries by name.
		/// </summary>
		public ListBox LibraryList
		{
			get { return m_lstLibraries; }
		}

		/// <summary>
		/// The colours of the selected library by name.
		/// </summary>
		public ListBox ColorList
		{
			get { return m_lstColors; }
		}

		public virtual void FireTargetColorSelectedEvent(TargetColor tc)
		{
			if (eTargetColorSelectedEventHandler != null)
			{
				eTargetColorSelectedEventHandler(tc);
			}
		}

		public virtual void SelectLibrary(int iIndexOfSelectedLib)
		{
			m_lstLibraries.SelectedIndex = iIndexOfSelectedLib;
		}
	}
}
