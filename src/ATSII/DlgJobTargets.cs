using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.Jobs;
using ATSIICore.Targets;
using ATSIICore.UI;
using ATSIICore.Util;
using ColorBar;
using Handheld;

namespace ATSII
{
	/// <summary>
	/// Targets menu: the open job's targets of one kind in a list, the selected one's details in the
	/// tabs of TarTolDetailsController, and its editor (TargetShower) on Modify.
	/// </summary>
	public class DlgJobTargets : Form
	{
		private readonly ListBox m_lstTargets = new ListBox { Name = "m_lstTargets", Dock = DockStyle.Left, Width = 200 };
		private readonly PnlTarTolData m_pnlTarTolData = new PnlTarTolData { Name = "m_pnlTarTolData", Dock = DockStyle.Fill };
		private readonly TarTolDetailsController m_controller;
		private readonly TargetShower m_targetShower;
		private readonly EditableTargetDeterminer m_editableTargetDeterminer = new EditableTargetDeterminer(true);
		private readonly EStandardType m_eStandardType;

		public DlgJobTargets(Job job, ETargetType eTargetType, InstrumentOptions instrumentOptions, ATS2IniFile ats2IniFile)
		{
			Text = eTargetType.ToString();
			Width = 800;
			Height = 600;
			Controls.Add(m_pnlTarTolData);
			Controls.Add(m_lstTargets);
			m_eStandardType = job.CurrentSideStandardType;
			m_targetShower = new TargetShower(this, true, new DlgTargetInkEditorFactory(), new DlgTargetPaperEditorFactory(),
				new HandheldEventHelper(), instrumentOptions, ats2IniFile);
			TarTolDetailsController.BuildDetailPanels();
			m_controller = TarTolDetailsController.CreateTarTolDetailsController(m_pnlTarTolData);
			m_controller.eModifyTarget += OnModifyTarget;
			m_lstTargets.SelectedIndexChanged += delegate { LoadSelectedTarget(); };
			foreach (Target target in CreateTargets(job, eTargetType))
			{
				m_lstTargets.Items.Add(target);
			}
			m_lstTargets.DisplayMember = "TargetColor";
			if (m_lstTargets.Items.Count > 0)
			{
				m_lstTargets.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The target chosen in the list, or null.
		/// </summary>
		public Target SelectedTarget
		{
			get { return (Target)m_lstTargets.SelectedItem; }
		}

		/// <summary>
		/// Opens the editor of the selected target, as Modify does.
		/// </summary>
		public DialogResult EditSelectedTarget()
		{
			List<EAttributeType> targets = m_editableTargetDeterminer.GetEditableTargets(m_eStandardType);
			List<EAttributeType> actions = m_editableTargetDeterminer.GetEditableActionTolerances(m_eStandardType);
			List<EAttributeType> controls = m_editableTargetDeterminer.GetEditableControlTolerances(m_eStandardType);
			bool bScan = m_editableTargetDeterminer.IsUpdateScanAllowed(m_eStandardType);
			DialogResult result;
			switch (SelectedTarget.TargetType)
			{
				case ETargetType.INK:
					result = m_targetShower.PopupTargetInkEditor((TargetInk)SelectedTarget, bScan, false, targets, actions, controls);
					break;
				case ETargetType.PAPER:
					result = m_targetShower.PopupTargetPaperEditor((TargetPaper)SelectedTarget, true, bScan, targets, actions, controls);
					break;
				case ETargetType.TWO_COLOR_OVERPRINT:
					result = m_targetShower.PopupTargetOverprintEditor((TargetOverprint)SelectedTarget, targets, actions, controls);
					break;
				case ETargetType.THREE_COLOR_OVERPRINT:
					result = m_targetShower.PopupTarget3ColorOverprintEditor((Target3ColorOverprint)SelectedTarget, targets, actions, controls);
					break;
				default:
					result = m_targetShower.PopupTargetGrayBalanceEditor((TargetGrayBalance)SelectedTarget, targets, actions, controls);
					break;
			}
			m_controller.ReloadCurrentTabs();
			return result;
		}

		/// <summary>
		/// The job's targets of one kind, one for each of its target colours of that patch type.
		/// </summary>
		private static List<Target> CreateTargets(Job job, ETargetType eTargetType)
		{
			List<Target> targets = new List<Target>();
			List<string> names = new List<string>();
			EDeltaECalculation eDeltaE = job.GetDefaultDeltaECalculation();
			foreach (TargetColor tc in job.GetTargetColorMap().Values)
			{
				if (names.Contains(tc.ColorName))
				{
					continue;
				}
				Target target = null;
				if (eTargetType == ETargetType.INK && tc.ColorType == EPatchType.SOLID)
				{
					target = Target.CreateTargetInk(tc, new int[0], eDeltaE, new NoTintPrintContrast());
				}
				else if (eTargetType == ETargetType.PAPER && tc.ColorType == EPatchType.PAPER)
				{
					target = Target.CreateTargetPaper(tc, eDeltaE);
				}
				else if (eTargetType == ETargetType.TWO_COLOR_OVERPRINT && tc.ColorType == EPatchType.OVERPRINT)
				{
					target = Target.CreateTargetOverprint(tc, eDeltaE);
				}
				else if (eTargetType == ETargetType.THREE_COLOR_OVERPRINT && tc.ColorType == EPatchType.GRAYSOLID)
				{
					target = Target.CreateTarget3ColorOverprint(tc, eDeltaE);
				}
				else if (eTargetType == ETargetType.GRAY_BALANCE && tc.ColorType == EPatchType.GRAYTINT)
				{
					target = Target.CreateTargetGrayBalance(tc, eDeltaE);
				}
				if (target != null)
				{
					names.Add(tc.ColorName);
					targets.Add(target);
				}
			}
			return targets;
		}

		private void LoadSelectedTarget()
		{
			if (SelectedTarget != null)
			{
				m_pnlTarTolData.ColorName = SelectedTarget.TargetColor.ColorName;
				m_controller.LoadTarTolDetails(SelectedTarget, new NoTintPrintContrast());
			}
		}

		private void OnModifyTarget()
		{
			if (SelectedTarget != null)
			{
				EditSelectedTarget();
			}
		}

		/// <summary>
		/// The ink targets here are made of their solids alone, so no tint carries a print contrast.
		/// </summary>
		private class NoTintPrintContrast : IValidPrintContrast
		{
			public bool IsValidPrintContrast(int iTint)
			{
				return false;
			}
		}
	}
}
