/*
 * Opens modal editor dialogs for ink, paper, gray balance, overprint and three-color overprint
 * targets, loading each with its target, the lists of editable attribute types and an OK or Save
 * caption. The ink and paper editors are kept in fields because their handheld listeners are
 * registered before ShowDialog and removed after it returns, and the callbacks reach the stored
 * dialog on the parent control's thread. The editor flag and IsAnythingEditable together choose
 * the caption. After the ink editor closes, its create-another choice is copied into a protected
 * field for subclasses.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ATSIICore;
using ATSIICore.Targets;
using ATSIICore.Util;
using System.Windows.Forms;
using GenericGUI;
using Handheld;
using AlraLio.Utility;

namespace ATSIICore.UI
{
	public class TargetShower : GenericGUI.Shower, ITargetShower
	{
		#region Local Fields
		/// <summary>
		/// Fixed at construction; decides whether filters are editable, whether
		/// save-and-create-another can appear and whether the caption can become Save.
		/// </summary>
		private readonly bool m_bMadeForEditors;
		
		/// <summary>
		/// Replaced on every PopupTargetInkEditor call; OnHandheldInkEvent reads this field, so
		/// scanned data goes to the most recently created ink editor.
		/// </summary>
		private ITargetInkEditorView m_dlgTargetInkEditor;
		/// <summary>
		/// Replaced on every PopupTargetPaperEditor call and read by OnHandheldPaperEvent in the
		/// same way.
		/// </summary>
		private ITargetPaperEditorView m_dlgTargetPaperEditor;

		private readonly DlgTargetInkEditorFactory m_dlgTargetInkEditorFactory;
		private readonly DlgTargetPaperEditorFactory m_dlgTargetPaperEditorFactory;

		private readonly IHandheldEventHelper m_handheldEventHelper;

		private readonly InstrumentOptions _instrumentOptions;
		private readonly ATS2IniFile _ats2INIFile;
		
		/// <summary>
		/// Initialized during form construction.
		/// </summary>
		private readonly ISynchronizeInvoke m_syncInvoke;

		/// <summary>
		/// Written only after the ink editor closes; the paper, gray balance and overprint editors
		/// leave its previous value in place.
		/// </summary>
		protected bool m_createAnotherTargetNext;
		#endregion

		#region Constructor
		public TargetShower(Control parent, bool bMadeForEditors, DlgTargetInkEditorFactory dlgTargetInkEditorFactory, DlgTargetPaperEditorFactory dlgTargetPaperEditorFactory
			, IHandheldEventHelper handheldEventHelper, InstrumentOptions instrumentOptions,ATS2IniFile ats2INIFile): base(parent)
		{
			// The parent Control serves as the ISynchronizeInvoke, so handheld callbacks run on
			// the thread that created the parent.
			m_syncInvoke = parent;
			m_bMadeForEditors = bMadeForEditors;
			m_dlgTargetInkEditorFactory = dlgTargetInkEditorFactory;
			m_dlgTargetPaperEditorFactory = dlgTargetPaperEditorFactory;
			m_handheldEventHelper = handheldEventHelper;
			_instrumentOptions = instrumentOptions;
			_ats2INIFile = ats2INIFile;
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Updates a TargetInk
		/// </summary>
		public virtual DialogResult PopupTargetInkEditor(TargetInk targetInk, bool bAllowUpdateScan, bool allowSaveAndCreateAnother,
			List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			// The ink factory receives this shower as an argument, unlike the paper factory.
			m_dlgTargetInkEditor = m_dlgTargetInkEditorFactory.CreateDlgTargetInkEditor(this);
			m_dlgTargetInkEditor.SetTargetInk(targetInk );
			m_dlgTargetInkEditor.SetEditableTarTols(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

			// All three lists must be non-null, because IsAnythingEditable reads Count on each.
			bool isAnythingEditable = IsAnythingEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

			m_dlgTargetInkEditor.SetFilterEditable(m_bMadeForEditors);
			// The button shows only when both flags are true, so a viewer-mode shower never offers
			// it.
			m_dlgTargetInkEditor.SetSaveAndCreateAnotherVisible(m_bMadeForEditors && allowSaveAndCreateAnother);
			// For example, an editor shower given three empty lists gets the OK caption, because
			// nothing can be changed.
			m_dlgTargetInkEditor.SetOKButtonText(GetOKButtonText(m_bMadeForEditors && isAnythingEditable));

			if ( bAllowUpdateScan )
			{
				// The listener is attached before the modal ShowDialog call so that scans made
				// while the dialog is open reach OnHandheldInkEvent; the dialog is passed for both
				// of the helper's dialog parameters.
				m_handheldEventHelper.ConfigureHandheldListener(false, OnHandheldInkEvent, m_dlgTargetInkEditor,
					m_dlgTargetInkEditor, _instrumentOptions, _ats2INIFile);
			}
			m_dlgTargetInkEditor.SetDensityVisibleControls(ApplicationOptions.IsDensityOnly());

			DialogResult drResult = m_dlgTargetInkEditor.ShowDialog();

			// Copied however the dialog was closed, whatever DialogResult it returned.
			m_createAnotherTargetNext = m_dlgTargetInkEditor.CreateAnotherTargetNext;

			if ( bAllowUpdateScan )
			{
				// Detaching after the dialog returns stops later scans from updating an editor
				// that has closed.
				m_handheldEventHelper.RemoveHandheldListener(OnHandheldInkEvent);		
			}
			return drResult;
		}

		/// <summary>
		/// Updates a TargetPaper
		/// </summary>
		/// <param name="allowLabChange">true to allow lab color to be editable</param>
		/// <param name="allowUpdateScan">true to allow scanning to update color</param>
		public virtual DialogResult PopupTargetPaperEditor(
			TargetPaper targetPaper,
			bool allowLabChange,
			bool allowUpdateScan,
			List<EAttributeType> editableTargetTypes,
			List<EAttributeType> editableActionToleranceTypes,
			List<EAttributeType> editableControlToleranceTypes)
		{
			// Unlike the ink factory, this factory takes no argument.
			m_dlgTargetPaperEditor = m_dlgTargetPaperEditorFactory.CreateDlgTargetPaperEditor();
			m_dlgTargetPaperEditor.SetTargetPaper(targetPaper);
			// allowLabChange is passed along with the three lists; the other editors receive no
			// such flag.
			m_dlgTargetPaperEditor.SetEditableTarTols(allowLabChange, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			m_dlgTargetPaperEditor.SetFilterEditable(m_bMadeForEditors);

			bool isAnythingEditable = IsAnythingEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

			m_dlgTargetPaperEditor.SetOKButtonText(GetOKButtonText(m_bMadeForEditors && isAnythingEditable));

			if ( allowUpdateScan )
			{
				// Passes true where the ink path passes false; the registration comes before
				// ShowDialog for the same reason as in the ink editor.
				m_handheldEventHelper.ConfigureHandheldListener(true, OnHandheldPaperEvent, m_dlgTargetPaperEditor,
					m_dlgTargetPaperEditor, _instrumentOptions, _ats2INIFile);
			}
			m_dlgTargetPaperEditor.SetDensityVisibleControls(ApplicationOptions.IsDensityOnly());

			DialogResult drResult = m_dlgTargetPaperEditor.ShowDialog();
			
			if ( allowUpdateScan )
			{
				m_handheldEventHelper.RemoveHandheldListener(OnHandheldPaperEvent);
			}
			return drResult;
		}

		/// <summary>
		/// Updates a TargetGrayBalance
		/// </summary>
		public virtual DialogResult PopupTargetGrayBalanceEditor(TargetGrayBalance targetGrayBalance,
			List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			// Built directly rather than through a factory and never given a handheld listener, so
			// scans cannot update this target.
			DlgTargetGrayBalanceEditor dlgTargetGrayBalanceEditor = new DlgTargetGrayBalanceEditor();
			dlgTargetGrayBalanceEditor.SetTargetGrayBalance(targetGrayBalance);
			dlgTargetGrayBalanceEditor.SetDensityVisibleControls(ApplicationOptions.IsDensityOnly());

			bool isAnythingEditable = IsAnythingEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

			dlgTargetGrayBalanceEditor.SetEditableTarTols(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

			dlgTargetGrayBalanceEditor.SetOKButtonText(GetOKButtonText(m_bMadeForEditors && isAnythingEditable));

			return dlgTargetGrayBalanceEditor.ShowDialog();
		}

		/// <summary>
		/// Updates a TargetOverprint
		/// </summary>
		public virtual DialogResult PopupTargetOverprintEditor(TargetOverprint targetOverprint,
			List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			DlgTargetOverprintEditor dlgTargetOverprintEditor = new DlgTargetOverprintEditor();
			dlgTargetOverprintEditor.SetTargetOverprint(targetOverprint);
			dlgTargetOverprintEditor.SetDensityVisibleControls(ApplicationOptions.IsDensityOnly());
			// The overprint and three-color editors receive the filter flag, but the gray balance
			// editor does not.
			dlgTargetOverprintEditor.SetFilterEditable(m_bMadeForEditors);

			bool isAnythingEditable = IsAnythingEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

			dlgTargetOverprintEditor.SetEditableTarTols(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

			// The operands are written in the other order, but the caption rule is the same as in
			// the other editors.
			dlgTargetOverprintEditor.SetOKButtonText(GetOKButtonText(isAnythingEditable && m_bMadeForEditors));

			return dlgTargetOverprintEditor.ShowDialog();
		}

		/// <summary>
		/// Updates a Target3ColorOverprint
		/// </summary>
		public virtual DialogResult PopupTarget3ColorOverprintEditor(Target3ColorOverprint target3ColorOverprint,
			List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			DlgTarget3ColorOverprintEditor dlgTarget3ColorOverprintEditor = new DlgTarget3ColorOverprintEditor();
			dlgTarget3ColorOverprintEditor.SetTarget3ColorOverprint(target3ColorOverprint);
			dlgTarget3ColorOverprintEditor.SetDensityVisibleControls(ApplicationOptions.IsDensityOnly());

			bool isAnythingEditable = IsAnythingEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

			dlgTarget3ColorOverprintEditor.SetEditableTarTols(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

			dlgTarget3ColorOverprintEditor.SetFilterEditable(m_bMadeForEditors);
			dlgTarget3ColorOverprintEditor.SetOKButtonText(GetOKButtonText(isAnythingEditable && m_bMadeForEditors));

			return dlgTarget3ColorOverprintEditor.ShowDialog();
		}

		#endregion

		#region Private Methods
		private bool OnHandheldPaperEvent(EventHandheld e)
		{
			// Handheld events may arrive off the UI thread, so the dialog update is marshalled
			// through the parent control before it touches the form.
			SynchronizedInvokeHelper.ExecuteOnCreateThread(
				m_syncInvoke
				, new MethodInvoker(() => m_dlgTargetPaperEditor.UpdateTargetFromHandheldData(e.Data)));
			// Returns true in every case; marshalling is the only work this handler does itself.
			return true;
		}

		private bool IsAnythingEditable(ICollection<EAttributeType> targetTypes, ICollection<EAttributeType> actionToleranceTypes, ICollection<EAttributeType> controlToleranceTypes)
		{
			// True if any one list has entries; for example, counts 0, 0 and 2 give true.
			return (targetTypes.Count > 0 || actionToleranceTypes.Count > 0 || controlToleranceTypes.Count > 0);
		}

		private static string GetOKButtonText(bool madeForEditors)
		{
			// Callers pass the editor flag already combined with IsAnythingEditable, so true here
			// picks the Save resource string and false picks OK.
			if (madeForEditors)
			{
				return ResourceBundleATSIICore.GetResourceBundle().GetString("SAVE");
			}
			return ResourceBundleATSIICore.GetResourceBundle().GetString("OK");
		}
		private bool OnHandheldInkEvent(EventHandheld e)
		{
			// Same marshalling as the paper handler, sending the scan data to the stored ink
			// editor.
			SynchronizedInvokeHelper.ExecuteOnCreateThread(
				m_syncInvoke
				, new MethodInvoker(() => m_dlgTargetInkEditor.UpdateTargetFromHandheldData(e.Data)));
			return true;
		}
		#endregion
	}
}
