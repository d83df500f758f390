using System.Drawing;
using AlraLio.ColorEnumerations.ColorStructs;

namespace ATSIICore.UI.TargetPanels
{
	/// <summary>
	/// Shows an L*a*b* colour in three boxes and tells when the user typed a new value.
	/// </summary>
	public class PnlEditableLABWidget : PnlValuesWidget
	{
		public delegate void LABChangedEvent(CIELABCOORD lab);

		/// <summary>
		/// Fired with the edited L*a*b* when the user changed one of the values.
		/// </summary>
		public event LABChangedEvent eLABChangedEvent;

		private CIELABCOORD m_lab;

		public PnlEditableLABWidget() : base("m_txtL", "m_txta", "m_txtb")
		{
		}

		public bool LEditable { set { SetEditable(0, value); } }
		public bool aEditable { set { SetEditable(1, value); } }
		public bool bEditable { set { SetEditable(2, value); } }

		public bool PaintBorderL { set { SetPaintBorder(0, value); } }
		public bool PaintBordera { set { SetPaintBorder(1, value); } }
		public bool PaintBorderb { set { SetPaintBorder(2, value); } }

		public Color BorderColorL { set { SetBorderColor(0, value); } }
		public Color BorderColora { set { SetBorderColor(1, value); } }
		public Color BorderColorb { set { SetBorderColor(2, value); } }

		public void SetLabValues(CIELABCOORD lab)
		{
			m_lab = lab;
			ShowValues(lab.L, lab.a, lab.b);
		}

		protected override void OnValueChanged(int iBox, double dValue)
		{
			m_lab = new CIELABCOORD(iBox == 0 ? dValue : m_lab.L, iBox == 1 ? dValue : m_lab.a, iBox == 2 ? dValue : m_lab.b);
			LABChangedEvent handler = eLABChangedEvent;
			if (handler != null)
			{
				handler(m_lab);
			}
		}
	}
}
