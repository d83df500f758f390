using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.ColorLibrary;
using ATSIICore.DefaultSettings;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ATSIICore.UI;
using ATSIICore.Util;
using ColorBar;
using Handheld;

namespace ATSII
{
	/// <summary>
	/// Targets menu: the targets of one kind in a template target library in a list, the selected one's details in the
	/// tabs of TarTolDetailsController, its editor (TargetShower) on Modify, stored on SAVE/OK; Remove takes a stored
	/// target out. A colour of the library with no stored target shows the target the default settings give it.
	/// </summary>
	public class DlgTemplateTargets : Form
	{
		private readonly ListBox m_lstTargets = new ListBox { Name = "m_lstTargets", Dock = DockStyle.Fill };
		private readonly Button m_btnRemove = new Button { Name = "m_btnRemove", Text = "Remove", Dock = DockStyle.Bottom, Height = 36 };
		private readonly PnlTarTolData m_pnlTarTolData = new PnlTarTolData { Name = "m_pnlTarTolData", Dock = DockStyle.Fill };
		private readonly TarTolDetailsController m_controller;
		private readonly TargetShower m_targetShower;
		private readonly EditableTargetDeterminer m_editableTargetDeterminer = new EditableTargetDeterminer(true);
		private readonly ITargetDataSource m_targets;
		private readonly DBColorDataSource m_colors;
		private readonly DefaultTargetGenerator m_defaultTargetGenerator;
		private readonly IValidPrintContrast m_validPrintContrast;
		private readonly string m_strLibrary;

		/// <summary>
		/// validPrintContrast is the one targets was made with, from the same default settings.
		/// </summary>
		public DlgTemplateTargets(ITargetDataSource targets, string strLibrary, ETargetType eTargetType, IDefaultSettingsDataSource defaultSettings,
			IValidPrintContrast validPrintContrast, InstrumentOptions instrumentOptions, ATS2IniFile ats2IniFile)
		{
			Text = strLibrary + " - " + eTargetType;
			Width = 800;
			Height = 600;
			Panel pnlList = new Panel { Dock = DockStyle.Left, Width = 200 };
			pnlList.Controls.Add(m_lstTargets);
			pnlList.Controls.Add(m_btnRemove);
			Controls.Add(m_pnlTarTolData);
			Controls.Add(pnlList);
			m_targets = targets;
			m_strLibrary = strLibrary;
			m_colors = new ColorDataSourceFactory().CreateDBTemplateColorDataSource(ATSIIConstants.ILLUMOBS, ATSIIConstants.EDENSITYSTATUS,
				ApplicationOptions.ApplicationType);
			m_validPrintContrast = validPrintContrast;
			m_defaultTargetGenerator = new DefaultTargetGenerator(new DefaultTargetFactory(defaultSettings, m_validPrintContrast),
				new TarTolTargetCalculator(Program.PressToolOptions.GetCompensationFactorForDotGain()), instrumentOptions.GetIsHandheldSpectroEye());
			m_targetShower = new TargetShower(this, true, new DlgTargetInkEditorFactory(), new DlgTargetPaperEditorFactory(),
				new HandheldEventHelper(), instrumentOptions, ats2IniFile);
			TarTolDetailsController.BuildDetailPanels();
			m_controller = TarTolDetailsController.CreateTarTolDetailsController(m_pnlTarTolData);
			m_controller.eModifyTarget += OnModifyTarget;
			// A value changed in the detail tabs is kept as the editor's SAVE keeps it.
			m_controller.eModifiedSelectedTarget += m_targets.StoreTarget;
			m_lstTargets.SelectedIndexChanged += delegate { LoadSelectedTarget(); };
			m_btnRemove.Click += delegate { RemoveSelectedTarget(); };
			m_lstTargets.DisplayMember = "TargetColor";
			foreach (string strName in eTargetType == ETargetType.INK ? m_targets.ListInkTargetNames(strLibrary) : m_targets.ListTargetNames(strLibrary))
			{
				Target target = LoadTarget(strName);
				if (target.TargetType == eTargetType)
				{
					m_lstTargets.Items.Add(target);
				}
			}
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
		/// Opens the editor of the selected target, as Modify does; SAVE/OK stores the target, Cancel leaves the stored
		/// one as it was.
		/// </summary>
		public DialogResult EditSelectedTarget()
		{
			EStandardType eStandardType = SelectedTarget.TargetColor.StandardType;
			List<EAttributeType> targets = m_editableTargetDeterminer.GetEditableTargets(eStandardType);
			List<EAttributeType> actions = m_editableTargetDeterminer.GetEditableActionTolerances(eStandardType);
			List<EAttributeType> controls = m_editableTargetDeterminer.GetEditableControlTolerances(eStandardType);
			bool bScan = m_editableTargetDeterminer.IsUpdateScanAllowed(eStandardType);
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
			if (result == DialogResult.OK)
			{
				m_targets.StoreTarget(SelectedTarget);
			}
			ReloadSelectedTarget();
			return result;
		}

		/// <summary>
		/// Takes the selected target out of the library; its colour then shows its default target.
		/// </summary>
		public void RemoveSelectedTarget()
		{
			if (SelectedTarget != null)
			{
				m_targets.RemoveTarget(SelectedTarget.TargetColor.ColorName, m_strLibrary);
				ReloadSelectedTarget();
			}
		}

		/// <summary>
		/// The target stored for the library's colour; where there is none (the data source has no tolerances for it),
		/// the default settings' target for the colour.
		/// </summary>
		private Target LoadTarget(string strName)
		{
			try
			{
				return m_targets.LoadTarget(strName, m_strLibrary);
			}
			catch (ApplicationException)
			{
				TargetColor tc = m_colors.LoadTargetColor(strName, m_strLibrary);
				switch (tc.ColorType)
				{
					case EPatchType.SOLID:
						return m_defaultTargetGenerator.GenerateDefaultTargetInkForTargetColor(tc);
					case EPatchType.PAPER:
						return m_defaultTargetGenerator.GenerateDefaultTargetPaperForTargetColor(tc);
					case EPatchType.OVERPRINT:
						return m_defaultTargetGenerator.GenerateDefaultTargetOverprintForTargetColor(tc);
					case EPatchType.GRAYSOLID:
						return m_defaultTargetGenerator.GenerateDefaultTarget3ColorOverprintForTargetColor(tc);
					default:
						return m_defaultTargetGenerator.GenerateDefaultTargetGrayBalanceForTargetColor(tc);
				}
			}
		}

		/// <summary>
		/// The selected target as the library now holds it, in the list and the detail tabs.
		/// </summary>
		private void ReloadSelectedTarget()
		{
			m_lstTargets.Items[m_lstTargets.SelectedIndex] = LoadTarget(SelectedTarget.TargetColor.ColorName);
			LoadSelectedTarget();
		}

		private void LoadSelectedTarget()
		{
			if (SelectedTarget != null)
			{
				m_pnlTarTolData.ColorName = SelectedTarget.TargetColor.ColorName;
				m_controller.LoadTarTolDetails(SelectedTarget, m_validPrintContrast);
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
		/// The detail panels are built once and shared by every opening of the dialog: they are taken off before the
		/// dialog's controls are disposed.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				m_pnlTarTolData.RemoveAllTabs();
			}
			base.Dispose(bDisposing);
		}
	}
}
