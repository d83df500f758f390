using System.Drawing;
using System.Windows.Forms;
using ColorLibrary.UI;

namespace ColorBarEditor
{
	/// <summary>
	/// The ink colour changer: the ink wells, the colour library, and the name and library of the
	/// ink in the selected well.
	/// </summary>
	public class FrmInkColorChanger : Form
	{
		private InkWellSelectionUserControl m_inkWellSelectionUserControl;
		private ColorLibraryUserControl m_colorLibraryUserControl;
		private Label m_lblInkName;
		private Label m_lblLibraryName;

		/// <summary>
		/// Without bCreateControls the form holds no controls (a subclass brings its own).
		/// </summary>
		public FrmInkColorChanger(bool bCreateControls)
		{
			Text = "Ink colours";
			ClientSize = new Size(660, 420);
			if (!bCreateControls)
			{
				return;
			}
			m_inkWellSelectionUserControl = new InkWellSelectionUserControl();
			m_inkWellSelectionUserControl.Location = new Point(10, 10);
			m_lblInkName = new Label();
			m_lblInkName.Name = "m_lblInkName";
			m_lblInkName.Bounds = new Rectangle(10, 76, 300, 20);
			m_lblLibraryName = new Label();
			m_lblLibraryName.Name = "m_lblLibraryName";
			m_lblLibraryName.Bounds = new Rectangle(320, 76, 300, 20);
			m_colorLibraryUserControl = new ColorLibraryUserControl();
			m_colorLibraryUserControl.Location = new Point(10, 104);
			Controls.Add(m_inkWellSelectionUserControl);
			Controls.Add(m_lblInkName);
			Controls.Add(m_lblLibraryName);
			Controls.Add(m_colorLibraryUserControl);
		}

		public virtual ColorLibraryUserControl ColorLibraryUserControl
		{
			get { return m_colorLibraryUserControl; }
		}

		public virtual InkWellSelectionUserControl InkWellSelectionUserControl
		{
			get { return m_inkWellSelectionUserControl; }
		}

		/// <summary>
		/// The name of the ink in the selected well.
		/// </summary>
		public virtual string InkName
		{
			set { m_lblInkName.Text = value; }
		}

		/// <summary>
		/// The library of the ink in the selected well.
		/// </summary>
		public virtual string LibraryName
		{
			set { m_lblLibraryName.Text = value; }
		}
	}
}
