using System;
using System.Drawing;
using AlraLio.UI.Scalable.Control;
using AlraLio.Utility;
using ATSIICore.Targets;

namespace ATSIICore.UI.TargetDetailPanels
{
	/// <summary>
	/// Details of an ink with more tints than PnlTarTolDetailsInk has columns: one row for the
	/// solid and one for each tint, with density, dot gain and print contrast in the columns. In
	/// target mode the rows show the (editable) targets, otherwise the tolerances.
	/// </summary>
	public class PnlTarTolDetailsExpanded : ScalablePanel, IReloadable
	{
		private const int RowHeight = 26;

		private TargetInk m_target;
		private IValidPrintContrast m_validPrintContrast;
		private bool m_bTargetMode;
		private Size m_originalSize;

		/// <summary>
		/// Fired when the user changed a target.
		/// </summary>
		public event GenericEventHandler eModifiedSelectedTarget;

		public PnlTarTolDetailsExpanded()
		{
			Size = new Size(520, 12 * RowHeight);
			AutoScroll = true;
		}

		/// <summary>
		/// True: the rows show targets; false: tolerances.
		/// </summary>
		public bool TargetMode
		{
			get { return m_bTargetMode; }
			set { m_bTargetMode = value; }
		}

		public virtual void Initialize(TargetInk target, IValidPrintContrast validPrintContrast)
		{
			if (target == null) { throw new ArgumentNullException("target"); }
			if (validPrintContrast == null) { throw new ArgumentNullException("validPrintContrast"); }
			m_target = target;
			m_validPrintContrast = validPrintContrast;
		}

		public void Reload()
		{
			Controls.Clear();
			bool bEditable = m_target.TargetColor.StandardType == EStandardType.NONE;
			string[] names = { "Density", "Dot Gain", "Print Contrast" };
			if (m_bTargetMode)
			{
				PnlTargetDetailsAttributeData header = AddTargetRow(0);
				header.AttributeEditable = false;
				header.Target1 = Text(names[0]);
				header.Target2 = Text(names[1]);
				header.Target3 = Text(names[2]);
				PnlTargetDetailsAttributeData solid = AddTargetRow(1);
				solid.AttributeName = Text("Solid");
				solid.AttributeEditable = false;
				solid.SetModifiableTarget1(m_target.SolidDensityTarTol, bEditable);
			}
			else
			{
				PnlToleranceDetailsAttributeData header = AddToleranceRow(0);
				header.Tol1 = Text(names[0]);
				header.Tol2 = Text(names[1]);
				header.Tol3 = Text(names[2]);
				PnlToleranceDetailsAttributeData solid = AddToleranceRow(1);
				solid.AttributeName = Text("Solid");
				solid.SetTol1(m_target.SolidDensityTarTol.ActionTolerance, m_target.SolidDensityTarTol.ControlTolerance);
			}

			int iRow = 2;
			foreach (int iTint in m_target.TintPercentages)
			{
				bool bPrintContrast = m_validPrintContrast.IsValidPrintContrast(iTint);
				if (m_bTargetMode)
				{
					PnlTargetDetailsAttributeData row = AddTargetRow(iRow++);
					row.AttributeName = iTint + "%";
					row.AttributeEditable = false;
					row.SetModifiableTarget1(m_target.GetTintDensityTarTol(iTint), bEditable);
					row.SetModifiableTarget2(m_target.GetTintDotGainTarTol(iTint), bEditable);
					if (bPrintContrast)
					{
						row.SetModifiableTarget3(m_target.GetTintPrintContrastTarTol(iTint), bEditable);
					}
				}
				else
				{
					PnlToleranceDetailsAttributeData row = AddToleranceRow(iRow++);
					row.AttributeName = iTint + "%";
					row.SetTol1(m_target.GetTintDensityTarTol(iTint).ActionTolerance, m_target.GetTintDensityTarTol(iTint).ControlTolerance);
					row.SetTol2(m_target.GetTintDotGainTarTol(iTint).ActionTolerance, m_target.GetTintDotGainTarTol(iTint).ControlTolerance);
					if (bPrintContrast)
					{
						row.SetTol3(m_target.GetTintPrintContrastTarTol(iTint).ActionTolerance, m_target.GetTintPrintContrastTarTol(iTint).ControlTolerance);
					}
				}
			}
		}

		/// <summary>
		/// Remembers the present layout as the one Scale works from.
		/// </summary>
		public void SaveCurrentLocationAsOriginal()
		{
			m_originalSize = Size;
		}

		/// <summary>
		/// Sizes the panel for the screen's resolution; rows are laid out again by Reload.
		/// </summary>
		public void Scale()
		{
			float factor = PnlTarTolDetails.ScaleFactor();
			Size = new Size((int)(m_originalSize.Width * factor), (int)(m_originalSize.Height * factor));
		}

		private static string Text(string key)
		{
			return ResourceBundleATSIICore.GetResourceBundle().GetString(key);
		}

		private PnlTargetDetailsAttributeData AddTargetRow(int iRow)
		{
			PnlTargetDetailsAttributeData row = new PnlTargetDetailsAttributeData { Location = new Point(0, iRow * RowHeight) };
			row.eModifiedSelectedTarget += OnModifiedSelectedTarget;
			Controls.Add(row);
			return row;
		}

		private PnlToleranceDetailsAttributeData AddToleranceRow(int iRow)
		{
			PnlToleranceDetailsAttributeData row = new PnlToleranceDetailsAttributeData { Location = new Point(0, iRow * RowHeight) };
			Controls.Add(row);
			return row;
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
