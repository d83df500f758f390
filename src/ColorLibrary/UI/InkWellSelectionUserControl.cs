using System.Drawing;
using System.Windows.Forms;
using AlraLio.UI.Scalable.Control;

namespace ColorLibrary.UI
{
	/// <summary>
	/// The sixteen ink wells of the ink colour changer, each in its ink's colour; clicking one
	/// selects it.
	/// </summary>
	public class InkWellSelectionUserControl : UserControl
	{
		public delegate void InkWellSelectedEventHandler(int well);
		public delegate void InkWellSelectionInfoDelegate(int well);

		public virtual event InkWellSelectedEventHandler eInkWellSelectedEventHandler;
		public event InkWellSelectionInfoDelegate eInkWellSelectionInfo;

		private const int INK_WELLS = 16;
		private readonly BtnInkWell[] m_btnInkWells = new BtnInkWell[INK_WELLS];
		private bool m_bButtonsAreSticky;

		public InkWellSelectionUserControl()
		{
			Size = new Size(INK_WELLS * 40, 60);
			for (int i = 0; i < INK_WELLS; i++)
			{
				int iInkWell = i + 1;
				m_btnInkWells[i] = new BtnInkWell();
				m_btnInkWells[i].Name = "m_btnInkWell" + iInkWell;
				m_btnInkWells[i].Bounds = new Rectangle(i * 40, 0, 38, 56);
				m_btnInkWells[i].ColorName = iInkWell.ToString();
				m_btnInkWells[i].ShowInkWellLabel = true;
				m_btnInkWells[i].Click += delegate { FireInkWellSelectedEvent(iInkWell); };
				Controls.Add(m_btnInkWells[i]);
			}
		}

		/// <summary>
		/// Sticky buttons stay shown as selected until another well is selected.
		/// </summary>
		public bool ButtonsAreSticky
		{
			set { m_bButtonsAreSticky = value; }
		}

		public virtual void SetInkWellColor(int inkWellNumber, Color inkWellColor)
		{
			m_btnInkWells[inkWellNumber - 1].InkColor = inkWellColor;
		}

		/// <summary>
		/// Shows the well as holding no ink.
		/// </summary>
		public virtual void DisableInkWell(int iInkWellNumber)
		{
			m_btnInkWells[iInkWellNumber - 1].InkColor = Color.LightGray;
		}

		/// <summary>
		/// Selects the well and tells the listeners; a well outside the sixteen is told but not shown.
		/// </summary>
		public virtual void FireInkWellSelectedEvent(int inkWell)
		{
			for (int i = 0; i < INK_WELLS; i++)
			{
				m_btnInkWells[i].Selected = m_bButtonsAreSticky && i == inkWell - 1;
			}
			if (eInkWellSelectedEventHandler != null)
			{
				eInkWellSelectedEventHandler(inkWell);
			}
			if (eInkWellSelectionInfo != null)
			{
				eInkWellSelectionInfo(inkWell);
			}
		}
	}
}
