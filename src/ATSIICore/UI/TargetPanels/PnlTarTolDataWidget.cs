using System.Drawing;
using ATSIICore.TargetTolerance;

namespace ATSIICore.UI.TargetPanels
{
	/// <summary>
	/// Shows a target with its action and control tolerances in three boxes; a value typed into an
	/// editable box is written into the TarTolData at once.
	/// </summary>
	public class PnlTarTolDataWidget : PnlValuesWidget
	{
		private const int TargetBox = 0;
		private const int ActionBox = 1;
		private const int ControlBox = 2;

		private TarTolData m_tarTolData;

		public PnlTarTolDataWidget() : base("m_txtTarget", "m_txtActionTolerance", "m_txtControlTolerance")
		{
		}

		public bool TargetEditable { set { SetEditable(TargetBox, value); } }
		public bool ActionToleranceEditable { set { SetEditable(ActionBox, value); } }
		public bool ControlToleranceEditable { set { SetEditable(ControlBox, value); } }

		public bool PaintBorderTarget { set { SetPaintBorder(TargetBox, value); } }
		public bool PaintBorderActionTolerance { set { SetPaintBorder(ActionBox, value); } }
		public bool PaintBorderControlTolerance { set { SetPaintBorder(ControlBox, value); } }

		public Color BorderColorTarget { set { SetBorderColor(TargetBox, value); } }

		/// <summary>
		/// Shows ttd; later edits go into it.
		/// </summary>
		public void SetTarTolData(TarTolData ttd)
		{
			m_tarTolData = ttd;
			ShowValues(ttd.Target, ttd.ActionTolerance, ttd.ControlTolerance);
		}

		protected override void OnValueChanged(int iBox, double dValue)
		{
			if (m_tarTolData == null)
			{
				return;
			}
			if (iBox == TargetBox)
			{
				m_tarTolData.Target = dValue;
			}
			else if (iBox == ActionBox)
			{
				m_tarTolData.ActionTolerance = dValue;
			}
			else
			{
				m_tarTolData.ControlTolerance = dValue;
			}
		}
	}
}
