using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlraLio.UI.Scalable.Form;
using ATSIICore.UI.TargetPanels;
using Handheld;

namespace ATSIICore.UI
{
	/// <summary>
	/// What the target editor dialogs share: the panels or labelled value rows stacked from the
	/// top, the confirm (OK/Save) and Cancel buttons below them.
	/// </summary>
	public class DlgTargetEditor : DlgTemplate
	{
		private const int RowHeight = 34;
		private int m_iNextTop = 40;

		public DlgTargetEditor()
		{
			m_btnClose.DialogResult = DialogResult.OK;
			AcceptButton = m_btnClose;
			KeyPreview = true;
			ClientSize = new Size(480, 200);
		}

		/// <summary>
		/// The text of the confirm button, Save or OK.
		/// </summary>
		public void SetOKButtonText(string text)
		{
			m_lblClose.Text = text;
		}

		/// <summary>
		/// Places a target panel below what is already shown.
		/// </summary>
		protected void AddPanel(Control pnl)
		{
			pnl.Location = new Point(0, m_iNextTop);
			Controls.Add(pnl);
			m_iNextTop += pnl.Height + 8;
			LayOutButtons(pnl.Width);
		}

		/// <summary>
		/// Places ctrl with a label (text of the resource key) below what is already shown.
		/// </summary>
		protected T AddRow<T>(string strKey, T ctrl) where T : Control
		{
			Label lbl = new Label { Text = ResourceBundleATSIICore.GetResourceBundle().GetString(strKey), Location = new Point(8, m_iNextTop + 4), Size = new Size(150, 24) };
			ctrl.Location = new Point(160, m_iNextTop);
			Controls.Add(lbl);
			Controls.Add(ctrl);
			m_iNextTop += RowHeight;
			LayOutButtons(160 + ctrl.Width);
			return ctrl;
		}

		/// <summary>
		/// Opens the target, action tolerance and control tolerance of widget to editing as the
		/// three lists name attributeType.
		/// </summary>
		protected static void SetWidgetEditable(PnlTarTolDataWidget widget, EAttributeType attributeType, ICollection<EAttributeType> editableTargetTypes, ICollection<EAttributeType> editableActionToleranceTypes, ICollection<EAttributeType> editableControlToleranceTypes)
		{
			widget.TargetEditable = editableTargetTypes.Contains(attributeType);
			widget.PaintBorderTarget = editableTargetTypes.Contains(attributeType);
			widget.ActionToleranceEditable = editableActionToleranceTypes.Contains(attributeType);
			widget.PaintBorderActionTolerance = editableActionToleranceTypes.Contains(attributeType);
			widget.ControlToleranceEditable = editableControlToleranceTypes.Contains(attributeType);
			widget.PaintBorderControlTolerance = editableControlToleranceTypes.Contains(attributeType);
		}

		/// <summary>
		/// The colour of a handheld reading, with the illuminant/observer and density status of the
		/// colour it replaces.
		/// </summary>
		protected static ColorData CreateColorData(HandheldData data, ColorData current)
		{
			return new ColorData(data.GetReflectanceArray(), data.GetPolarizedRefls(), data.GetD65Refls(),
				current.GetIllumOBS(), current.GetDensityStatus());
		}

		private void LayOutButtons(int iWidth)
		{
			int iRight = System.Math.Max(ClientSize.Width, iWidth + 8);
			m_btnCancel.Location = new Point(iRight - 160, m_iNextTop);
			m_lblCancel.Location = new Point(iRight - 160, m_iNextTop + 50);
			m_btnClose.Location = new Point(iRight - 80, m_iNextTop);
			m_lblClose.Location = new Point(iRight - 80, m_iNextTop + 50);
			ClientSize = new Size(iRight, m_iNextTop + 76);
		}
	}
}
