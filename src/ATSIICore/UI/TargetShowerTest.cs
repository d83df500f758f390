/*
 * Unit tests check how TargetShower drives the ink and paper editor dialogs, and a virtual
 * handheld helper replays reflectance readings from a text file. The tests record expected calls
 * on Rhino Mocks strict mocks and work out the expected OK button text and handheld listener calls
 * from their flags. They then run PopupTargetInkEditor or PopupTargetPaperEditor inside
 * ReplayAndVerify. VirtualHandheldHelper hooks a key-down handler onto a form. On Control-T in
 * virtual mode it reads up to three lines of a file, turns them into ASCII bytes and broadcasts
 * them through the device manager, and the factory's virtual method lets callers substitute the
 * helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ATSIICore.Targets;
using ATSIICore.Util;
using GenericGUI;
using Handheld;
using NUnit.Framework;
using Rhino.Mocks;
using AlraLio.ColorEnumerations;
using AlraLio.ColorLibIII;
using AlraLio.Utility;
using AlraLio.Utility.Rhino;
using ValidPrintContrast = ATSIICore.Targets.TargetInk.TargetInkTest.ValidPrintContrastMock;

namespace ATSIICore.UI
{
    /// <summary>
    /// Each test builds a new TargetShower over the mocks made in SetupImpl. CreateMock gives
    /// strict mocks, so any call on them that was not recorded fails the test. Recording order is
    /// not enforced, because no ordered block is used.
    /// </summary>
    [TestFixture]
    public class TargetShowerTest : MockTestClass
    {
        private DlgTargetInkEditorFactory m_dlgTargetInkEditorFactoryMock;
        private DlgTargetPaperEditorFactory m_dlgTargetPaperEditorFactoryMock;
        private IHandheldEventHelper m_handheldEventHelperMock;
        private ITargetInkEditorView m_dlgTargetInkEditorMock;
        private ITargetPaperEditorView m_dlgTargetPaperEditorMock;
        private InstrumentOptions m_instrumentOptionsMock;
        private ATS2IniFile m_ats2IniFileMock;
        /// <summary>
        /// Attribute-type lists handed to the popups and to the SetEditableTarTols expectations;
        /// SetupImpl refills them for each test.
        /// </summary>
        private List<EAttributeType> editableTargets;
        private List<EAttributeType> editableActionTolerances;
        private List<EAttributeType> editableControlTolerances;

        #region test setup code

        protected override void SetupImpl()
        {
            m_dlgTargetInkEditorFactoryMock = Mocks.CreateMock<DlgTargetInkEditorFactory>();
            m_dlgTargetPaperEditorFactoryMock = Mocks.CreateMock<DlgTargetPaperEditorFactory>();
            m_handheldEventHelperMock = Mocks.CreateMock<IHandheldEventHelper>();
            m_instrumentOptionsMock = Mocks.CreateMock<InstrumentOptions>();
            m_ats2IniFileMock = Mocks.CreateMock<ATS2IniFile>();
            m_dlgTargetInkEditorMock = Mocks.CreateMock<ITargetInkEditorView>();
            m_dlgTargetPaperEditorMock = Mocks.CreateMock<ITargetPaperEditorView>();

            // The single verbal colour entry keeps the lists non-empty, so in every test here the
            // expected button text depends only on the made-for-editors flag.
            editableTargets = new List<EAttributeType>();
            editableTargets.Add(EAttributeType.ATTRIBUTE_VERBAL_COLOR);
            editableActionTolerances = new List<EAttributeType>();
            editableControlTolerances = new List<EAttributeType>();
        }

        private TargetShower CreateTargetShower(bool madeForEditors)
        {
            // The first constructor argument is null; madeForEditors is the only value that varies
            // between tests.
            return new TargetShower(null, madeForEditors, m_dlgTargetInkEditorFactoryMock,
                m_dlgTargetPaperEditorFactoryMock, m_handheldEventHelperMock, m_instrumentOptionsMock, m_ats2IniFileMock);
        }

        private static TargetInk CreateTargetInk()
        {
            const EDensityResponse response = EDensityResponse.DR_NONE_VALUE;
            // Holds 31 zero reflectance values. The target is only passed to SetTargetInk and the
            // popup, so its content is not checked.
            ColorData colorData = new ColorData(new double[31],
                EIllumObs.I_E_2_VALUE, EDensityStatus.DS_T_VALUE);
            TargetColor target = TargetColor.CreateSolid("Frosty", "TheSnowMan", colorData, response);

            int[] tolerances = new int[]{50, 75, 80, 30};
            return new TargetInk(target, tolerances, EDeltaECalculation.LABCH, new ValidPrintContrast());
        }

        #endregion

        #region PopupTargetInkEditor when read only

        [Test]
        public void TestPopupTargetInkEditorReadOnly()
        {
            // Trace: update scan on, made for editors, no save-and-create-another. The
            // expectations are SAVE text, SetSaveAndCreateAnotherVisible(false) and one
            // configure/remove listener pair.
            AssertPopupInkEditor(true, true, false, editableTargets, editableActionTolerances, editableControlTolerances);
        }

        #endregion

        #region PopupTargetInkEditor test

        [Test]
        public void TestPopupTargetInkEditorDoNotAllowUpdateScan()
        {
            // Update scan is off, so no handheld calls may occur. The dialog is made for editors
            // with create-another allowed, so the expectations are SAVE and
            // SetSaveAndCreateAnotherVisible(true).
            AssertPopupInkEditor(false, true, true, editableTargets, editableActionTolerances, editableControlTolerances);
        }

        [Test]
        public void TestPopupTargetInkEditorAllowUpdateScan()
        {
            // Not made for editors: filter not editable, OK text, and create-another hidden even
            // though it is allowed, since visibility needs both flags.
            AssertPopupInkEditor(true, false, true, editableTargets, editableActionTolerances, editableControlTolerances);
        }

        [Test]
        public void TestPopupTargetInkEditorDoNotAllowCreateAnother()
        {
            // Same flags as the previous test; create-another is hidden here because the
            // made-for-editors flag is false.
            AssertPopupInkEditor(true, false, true, editableTargets, editableActionTolerances, editableControlTolerances);
        }

        private void AssertPopupInkEditor(bool bAllowUpdateScan, bool bMadeForEditors,
            bool allowSaveAndCreateAnother, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
        {
            var targetShower = CreateTargetShower(bMadeForEditors);
            TargetInk targetInk = CreateTargetInk();

            // The ink dialog factory must receive the TargetShower itself. It returns the dialog
            // mock that receives the calls recorded next.
            Expect.Call(m_dlgTargetInkEditorFactoryMock.CreateDlgTargetInkEditor(
                targetShower)).Return(m_dlgTargetInkEditorMock);

            m_dlgTargetInkEditorMock.SetTargetInk(targetInk);

            m_dlgTargetInkEditorMock.SetEditableTarTols(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

            // Expected button rule: SAVE only when the dialog is made for editors and at least one
            // of the three lists is non-empty, otherwise OK.
            bool anyEditableTargetTols = editableTargetTypes.Count > 0 ||
                editableActionToleranceTypes.Count > 0 || editableControlToleranceTypes.Count > 0;

            m_dlgTargetInkEditorMock.SetFilterEditable(bMadeForEditors);

            m_dlgTargetInkEditorMock.SetSaveAndCreateAnotherVisible(bMadeForEditors && allowSaveAndCreateAnother);

            if (bMadeForEditors && anyEditableTargetTols)
            {
                m_dlgTargetInkEditorMock.SetOKButtonText("SAVE");
            }
            else
            {
                m_dlgTargetInkEditorMock.SetOKButtonText("OK");
            }

            if (bAllowUpdateScan)
            {
                // Recorded with IgnoreArguments on the next line, so any arguments match. The test
                // checks only that one configure call happens when update scan is allowed.
                m_handheldEventHelperMock.ConfigureHandheldListener(false, null, m_dlgTargetInkEditorMock,
                                                                    m_dlgTargetInkEditorMock, m_instrumentOptionsMock, m_ats2IniFileMock);
                LastCall.IgnoreArguments();
            }

            // IsDensityOnly is evaluated while recording, so the expectation holds whatever that
            // application option is when the test runs.
            m_dlgTargetInkEditorMock.SetDensityVisibleControls(ApplicationOptions.IsDensityOnly());

            Expect.Call(m_dlgTargetInkEditorMock.ShowDialog()).Return(DialogResult.OK);
            // The shower is expected to read CreateAnotherTargetNext exactly once; with a strict
            // mock, a second read fails and no read fails verification.
            Expect.Call(m_dlgTargetInkEditorMock.CreateAnotherTargetNext).Return(true);

            if (bAllowUpdateScan)
            {
                // The listener is expected to be removed whenever it was configured; arguments are
                // ignored as above.
                m_handheldEventHelperMock.RemoveHandheldListener(null);
                LastCall.IgnoreArguments();
            }

            ReplayAndVerify(delegate
                                {
                                    // Runs the code under test against the recorded expectations.
                                    // The result must be the OK that the ShowDialog mock returns.
                                    DialogResult result = targetShower.PopupTargetInkEditor(targetInk, bAllowUpdateScan, allowSaveAndCreateAnother, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
                                    Assert.AreEqual(DialogResult.OK, result);
                                });
        }

        #endregion

        #region PopupTargetPaperEditor tests

        [Test]
        public void TestPopupTargetPaperEditorDoNotAllowUpdateScan()
        {
            // Made for editors with Lab change allowed and no update scan: SAVE text and no
            // handheld calls.
            AssertPopupPaperEditor(true, true, false, editableTargets, editableActionTolerances, editableControlTolerances);
        }

        [Test]
        public void TestPopupTargetPaperEditorAllowUpdateScan()
        {
            // Not made for editors, so OK text and a filter that is not editable. Update scan is
            // on, so configure and remove are expected.
            AssertPopupPaperEditor(false, true, true, editableTargets, editableActionTolerances, editableControlTolerances);
        }

        [Test]
        public void TestPopupTargetPaperEditorReadOnly()
        {
            // Same flags as the first paper test.
            AssertPopupPaperEditor(true, true, false, editableTargets, editableActionTolerances, editableControlTolerances);
        }

        private void AssertPopupPaperEditor(bool madeForEditors, bool allowLabChange,
            bool bAllowUpdateScan, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes,
            List<EAttributeType> editableControlToleranceTypes)
        {
            var targetShower = CreateTargetShower(madeForEditors);
            TargetPaper targetPaper = CreateTargetPaper();

            // Unlike the ink factory, the paper factory takes no argument.
            Expect.Call(m_dlgTargetPaperEditorFactoryMock.CreateDlgTargetPaperEditor()).Return(m_dlgTargetPaperEditorMock);

            m_dlgTargetPaperEditorMock.SetTargetPaper(targetPaper);

            m_dlgTargetPaperEditorMock.SetEditableTarTols(allowLabChange, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);

            m_dlgTargetPaperEditorMock.SetFilterEditable(madeForEditors);

            bool anyEditableTargetTols = editableTargetTypes.Count > 0 ||
                editableActionToleranceTypes.Count > 0 || editableControlToleranceTypes.Count > 0;
            if (madeForEditors && anyEditableTargetTols)
            {
                m_dlgTargetPaperEditorMock.SetOKButtonText("SAVE");
            }
            else
            {
                m_dlgTargetPaperEditorMock.SetOKButtonText("OK");
            }

            if (bAllowUpdateScan)
            {
                // The true first argument differs from the ink case, but IgnoreArguments makes
                // both match any values.
                m_handheldEventHelperMock.ConfigureHandheldListener(true, null, m_dlgTargetPaperEditorMock,
                                                                    m_dlgTargetPaperEditorMock, m_instrumentOptionsMock, m_ats2IniFileMock);
                LastCall.IgnoreArguments();
            }

            m_dlgTargetPaperEditorMock.SetDensityVisibleControls(ApplicationOptions.IsDensityOnly());

            // No CreateAnotherTargetNext is recorded for paper, so reading it on this strict mock
            // would fail the test.
            Expect.Call(m_dlgTargetPaperEditorMock.ShowDialog()).Return(DialogResult.OK);

            if (bAllowUpdateScan)
            {
                m_handheldEventHelperMock.RemoveHandheldListener(null);
                LastCall.IgnoreArguments();
            }

            ReplayAndVerify(delegate
            {
                // The second argument is fixed at true. Each test passes allowLabChange true, so
                // the call agrees with the SetEditableTarTols expectation above.
                DialogResult result = targetShower.PopupTargetPaperEditor(targetPaper, true, bAllowUpdateScan, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
                Assert.AreEqual(DialogResult.OK, result);
            });
        }

        private static TargetPaper CreateTargetPaper()
        {
            return new TargetPaper(TargetColor.CreatePaper("dr", "c",
                new ColorData(new double[31],
                    EIllumObs.I_E_2_VALUE, EDensityStatus.DS_T_VALUE),
                EDensityResponse.DR_I_VALUE),
                EDeltaECalculation.CIE_94);
        }

        #endregion
    }
    /// <summary>
    /// A factory to create VirtualHandheldHelper.
    /// </summary>
    public class VirtualHandheldHelperFactory
    {
        /// <summary>
        /// Factory function to create an instance of VirtualHandheldHelper.
        /// </summary>
        public virtual VirtualHandheldHelper CreateVirtualHandheldHelper(IHandheldDeviceManager manager, AlraLio.UI.Scalable.Form.IKeyCallThrough keyCallThrough, bool bD65ReflMeasurementRequired)
        {
            // Virtual so a subclass or mock can return its own helper; this one forwards all three
            // arguments unchanged.
            return new VirtualHandheldHelper(manager, keyCallThrough, bD65ReflMeasurementRequired);
        }
    }

    /// <summary>
    /// A helper to do something special when a virtual handheld is used.
    /// </summary>
    public class VirtualHandheldHelper
    {
        /// <summary>
        /// Null when the protected constructor is used; HandleKeyDown and
        /// ShouldShowVirtualScanDialog read it without a null check.
        /// </summary>
        private readonly IHandheldDeviceManager m_manager;
        /// <summary>
        /// Decides whether the third file line is read and whether a missing D65 set counts as an
        /// error.
        /// </summary>
        private readonly bool m_bD65ReflMeasurementRequired;

        /// <summary>
        /// Leaves both fields at their defaults and hooks no keys, for subclasses that override the
        /// virtual members.
        /// </summary>
        protected VirtualHandheldHelper()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manager">The handheld device manager.</param>
        /// <param name="keyCallThrough">IKeyCallThrough object to listen to Control-T key press.</param>
        /// <param name="bD65ReflMeasurementRequired">Whether D65 measurement is required.</param>
        public VirtualHandheldHelper(IHandheldDeviceManager manager, AlraLio.UI.Scalable.Form.IKeyCallThrough keyCallThrough, bool bD65ReflMeasurementRequired)
        {
            m_manager = manager;

            // Called before the D65 flag is assigned, so an override of AddKeyCallThrough run from
            // here still sees false.
            AddKeyCallThrough(keyCallThrough);
            m_bD65ReflMeasurementRequired = bD65ReflMeasurementRequired;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manager">The handheld device manager.</param>
        /// <param name="keyCallThrough">IKeyCallThrough object to listen to Control-T key press.</param>
        public VirtualHandheldHelper(IHandheldDeviceManager manager, AlraLio.UI.Scalable.Form.IKeyCallThrough keyCallThrough)
            : this(manager, keyCallThrough, false)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manager">The handheld device manager.</param>
        public VirtualHandheldHelper(IHandheldDeviceManager manager)
            : this(manager, null, false)
        {
        }

        /// <summary>
        /// Add key-down event listener to a form.
        /// </summary>
        public virtual void AddKeyCallThrough(AlraLio.UI.Scalable.Form.IKeyCallThrough keyCallThrough)
        {
            // Null is skipped, which the overloads without a key source rely on. KeyPreview is
            // turned on before HandleKeyDown is subscribed.
            if (keyCallThrough != null)
            {
                keyCallThrough.KeyPreview = true;
                keyCallThrough.KeyDown += HandleKeyDown;
            }
        }

        /// <summary>
        /// Remove key-down event listener to a form.
        /// </summary>
        public virtual void RemoveKeyCallThrough(AlraLio.UI.Scalable.Form.IKeyCallThrough keyCallThrough)
        {
            // No null check, so keyCallThrough must not be null.
            keyCallThrough.KeyDown -= HandleKeyDown;
        }

        /// <summary>
        /// Handle key-down event on handheld reading dialog.
        /// </summary>
        public void HandleKeyDown(object obj, KeyEventArgs e)
        {
            if (ShouldShowVirtualScanDialog(e))
            {
                Shower shower = CreateShowerWithParentObj(obj);

                try
                {
                    string strPath = shower.PopupOpenFileDialog(ResourceBundleATSIICore.GetResourceBundle().GetString("Open virtual handheld scan file."), null);
                    // A null path returns without broadcasting anything.
                    if (strPath == null) return;
                    byte[] polarizedBytes, d65Bytes, bytes;

                    GetReflBytesFromFileLines(strPath, out bytes, out polarizedBytes, out d65Bytes);

                    bool bNotificationSupported = m_manager.HandheldMeasurementStartNotificationSupported;

                    // Checked before the polarized test, so with D65 required a one-line file gets
                    // the three-set message. Example: a file of two lines, with notification
                    // supported and D65 required, leaves d65Bytes null and gets this error.
                    if (bNotificationSupported && m_bD65ReflMeasurementRequired && d65Bytes == null)
                    {
                        shower.PopupErrorMessageBox(new ApplicationException("Please select a file with 3 sets of reflectances (no filter, polarized, D65)."));
                        return;
                    }

                    if (bNotificationSupported && polarizedBytes == null)
                    {
                        shower.PopupErrorMessageBox(new ApplicationException("Please select a file with at least 2 sets of reflectances (no filter, polarized)."));
                        return;
                    }

                    // Without notification support only the first set is sent, even if the file
                    // had more lines.
                    if (!bNotificationSupported)
                    {
                        polarizedBytes = null;
                        d65Bytes = null;
                    }

                    if (bNotificationSupported)
                    {
                        // The start notice goes out before the bytes.
                        m_manager.BroadcastHandheldMeasurementStart();
                    }

                    // An empty file leaves bytes null. Without notification support that null is
                    // still broadcast.
                    m_manager.BroadcastBytes(bytes, polarizedBytes, d65Bytes);
                }
                catch (Exception ex)
                {
                    // File, encoding and broadcast failures are shown in an error box and do not
                    // leave the key handler.
                    shower.PopupErrorMessageBox(ex);
                }
            }
        }

        private void GetReflBytesFromFileLines(string strPathName, out byte[] reflBytes, out byte[] polarizedReflBytes, out byte[] d65ReflBytes)
        {
            reflBytes = null;
            polarizedReflBytes = null;
            d65ReflBytes = null;

            // Each line is encoded as read, with no trimming or parsing. Encoding.ASCII turns
            // non-ASCII characters into '?', and lines after the third are ignored.
            ArrayList list = GetLinesFromFile(strPathName);
            for (int i = 0; i < list.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        reflBytes = System.Text.Encoding.ASCII.GetBytes((string)list[i]);
                        break;
                    case 1:
                        polarizedReflBytes = System.Text.Encoding.ASCII.GetBytes((string)list[i]);
                        break;
                    case 2:
                        // Without the requirement the third line is dropped, so d65 stays null and
                        // the D65 check in HandleKeyDown cannot fire.
                        if (m_bD65ReflMeasurementRequired)
                        {
                            d65ReflBytes = System.Text.Encoding.ASCII.GetBytes((string)list[i]);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Whether the Virtual reflectance scan dialog should be shown.
        /// Called in HandleKeyDown().
        /// </summary>
        protected virtual bool ShouldShowVirtualScanDialog(KeyEventArgs e)
        {
            // Control-T only triggers a scan in virtual mode with a connected device. KeyCode, not
            // KeyValue: Mono's KeyValue keeps the modifier bits.
            return e.Control && e.KeyCode == Keys.T && m_manager.IsVirtualMode() && m_manager.IsDeviceConnected;
        }

        /// <summary>
        /// An instance of Shower. Called in HandleKeyDown().
        /// </summary>
        protected virtual Shower CreateShowerWithParentObj(object obj)
        {
            // The as cast yields null for a sender that is not an IWin32Window, and the Shower
            // then gets no parent.
            return new Shower(obj as IWin32Window);
        }

        /// <summary>
        /// Get the file lines from the file. Called in GetReflBytesFromFileLines().
        /// </summary>
        protected virtual ArrayList GetLinesFromFile(string strPathName)
        {
            // Reads every line into the list; the reader is closed when done.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(strPathName))
            {
                string readline;
                ArrayList fileLineList = new ArrayList();
                // ReadLine strips line endings and also returns a last line that has none. Blank
                // lines are kept as empty strings, so a blank first line becomes an empty byte
                // array.
                while ((readline = sr.ReadLine()) != null)
                    fileLineList.Add(readline);
                return fileLineList;
            }
        }
    }
}
