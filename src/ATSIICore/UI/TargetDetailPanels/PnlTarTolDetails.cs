using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.UI.Scalable.Control;
using AlraLio.Utility;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;

namespace ATSIICore.UI.TargetDetailPanels
{
	/// <summary>
	/// Base of the detail panels of a target: a targets table and a tolerances table, each with a
	/// header row and seven attribute rows of up to four columns.
	/// </summary>
	public class PnlTarTolDetails : ScalablePanel
	{
		private const int RowCount = 7;
		private const int RowHeight = 26;

		protected PnlTargetDetailsAttributeData m_pnlTargetHeader;
		protected PnlToleranceDetailsAttributeData m_pnlTolerancesHeader;
		private readonly Control[] m_pnlTargets = new Control[RowCount];
		private readonly Control[] m_pnlTolerances = new Control[RowCount];
		private bool m_bDensityOnlyApplication;
		private readonly Dictionary<Control, Rectangle> m_originalBounds = new Dictionary<Control, Rectangle>();

		/// <summary>
		/// Fired when the user changed a target in one of the rows.
		/// </summary>
		public event GenericEventHandler eModifiedSelectedTarget;

		public PnlTarTolDetails()
		{
			Size = new Size(520, 2 * (RowCount + 2) * RowHeight);
			m_pnlTargetHeader = new PnlTargetDetailsAttributeData { Location = new Point(0, 0), AttributeEditable = false };
			m_pnlTargetHeader.AttributeName = ResourceBundleATSIICore.GetResourceBundle().GetString("TARGETS");
			Controls.Add(m_pnlTargetHeader);
			int iTolTop = (RowCount + 1) * RowHeight + RowHeight / 2;
			m_pnlTolerancesHeader = new PnlToleranceDetailsAttributeData { Location = new Point(0, iTolTop) };
			m_pnlTolerancesHeader.AttributeName = ResourceBundleATSIICore.GetResourceBundle().GetString("TOLERANCES");
			Controls.Add(m_pnlTolerancesHeader);
			for (int i = 0; i < RowCount; i++)
			{
				PnlTargetDetailsAttributeData pnlTarget = new PnlTargetDetailsAttributeData { Location = new Point(0, (i + 1) * RowHeight) };
				pnlTarget.eModifiedSelectedTarget += OnModifiedSelectedTarget;
				m_pnlTargets[i] = pnlTarget;
				m_pnlTolerances[i] = new PnlToleranceDetailsAttributeData { Location = new Point(0, iTolTop + (i + 1) * RowHeight) };
				Controls.Add(m_pnlTargets[i]);
				Controls.Add(m_pnlTolerances[i]);
			}
		}

		/// <summary>
		/// The rows of the targets table (PnlTargetDetailsAttributeData).
		/// </summary>
		protected Control[] PnlTargets
		{
			get { return m_pnlTargets; }
		}

		/// <summary>
		/// The rows of the tolerances table (PnlToleranceDetailsAttributeData).
		/// </summary>
		protected Control[] PnlTolerances
		{
			get { return m_pnlTolerances; }
		}

		public bool DensityOnlyApplication
		{
			get { return m_bDensityOnlyApplication; }
		}

		public void SetDensityOnlyApplication(bool bDensityOnly)
		{
			m_bDensityOnlyApplication = bDensityOnly;
		}

		/// <summary>
		/// Targets of a standard (ISO, G7) colour are fixed by the standard; others can be edited.
		/// </summary>
		protected bool IsTargetEditable(EAttributeType attributeType, EStandardType standardType)
		{
			return standardType == EStandardType.NONE;
		}

		protected void SetTarTolData(string strName, TarTolData ttd, int iRow)
		{
			SetTarTolData(strName, ttd, iRow, false);
		}

		/// <summary>
		/// Shows the target of ttd in the first column of targets row iRow and its tolerances in
		/// tolerances row iRow.
		/// </summary>
		protected void SetTarTolData(string strName, TarTolData ttd, int iRow, bool bEditable)
		{
			Target(iRow).AttributeName = strName;
			Target(iRow).SetModifiableTarget1(ttd, bEditable);
			Tolerance(iRow).AttributeName = strName;
			Tolerance(iRow).SetTol1(ttd.ActionTolerance, ttd.ControlTolerance);
		}

		/// <summary>
		/// Shows the L*a*b* of colorData in the three first columns of targets row iRow.
		/// </summary>
		protected void SetLAB(ColorData colorData, int iRow)
		{
			CIELABCOORD lab = colorData.GetLab();
			SetLABTarget(lab.L, lab.a, lab.b, iRow);
		}

		protected void SetLABTarget(double dL, double dA, double dB, int iRow)
		{
			Target(iRow).AttributeName = "L*a*b*";
			Target(iRow).SetTarget1(dL, false);
			Target(iRow).SetTarget2(dA, false);
			Target(iRow).SetTarget3(dB, false);
			Target(iRow).Target4 = "";
		}

		/// <summary>
		/// The delta E tolerance of the L*a*b* target shown in row iRow.
		/// </summary>
		protected void SetDeltaE(TarTolData ttd, int iRow)
		{
			Tolerance(iRow).AttributeName = ResourceBundleATSIICore.GetResourceBundle().GetString("Delta E");
			Tolerance(iRow).SetTol1(ttd.ActionTolerance, ttd.ControlTolerance);
		}

		protected void ClearTarTolData(int iRow)
		{
			Target(iRow).Clear();
			Tolerance(iRow).Clear();
		}

		/// <summary>
		/// Remembers the present layout as the one Scale works from.
		/// </summary>
		public void SaveCurrentLocationAsOriginal()
		{
			m_originalBounds.Clear();
			m_originalBounds[this] = Bounds;
			foreach (Control ctrl in Controls)
			{
				m_originalBounds[ctrl] = ctrl.Bounds;
			}
		}

		/// <summary>
		/// Lays the panel out from its original layout for the screen's resolution: shrunk to fit
		/// a screen lower than the 768 pixels it is laid out for, as the dialogs are.
		/// </summary>
		public void Scale()
		{
			float factor = ScaleFactor();
			foreach (KeyValuePair<Control, Rectangle> pair in m_originalBounds)
			{
				Rectangle r = pair.Value;
				pair.Key.Bounds = new Rectangle((int)(r.X * factor), (int)(r.Y * factor), (int)(r.Width * factor), (int)(r.Height * factor));
			}
		}

		/// <summary>
		/// Reads no window of its own, so the panels can be built off the UI thread.
		/// </summary>
		internal static float ScaleFactor()
		{
			return System.Math.Min(1f, Screen.PrimaryScreen.WorkingArea.Height / 768f);
		}

		private PnlTargetDetailsAttributeData Target(int iRow)
		{
			return (PnlTargetDetailsAttributeData)m_pnlTargets[iRow];
		}

		private PnlToleranceDetailsAttributeData Tolerance(int iRow)
		{
			return (PnlToleranceDetailsAttributeData)m_pnlTolerances[iRow];
		}

		private void OnModifiedSelectedTarget()
		{
			GenericEventHandler handler = eModifiedSelectedTarget;
			if (handler != null)
			{
				handler();
			}
		}
	}
}
