/*
 * Tests that each target editor opened through TargetShower writes a typed value into its target,
 * and that a reading from the VIRTUAL handheld port reaches an open editor. The editors are modal,
 * so they are driven from Application.Idle. WhenShown waits until a dialog is visible, runs a step
 * on it and sets OK, and Edit pairs that with the popup call. An exception thrown inside a step is
 * stored and rethrown after the popup returns, so it fails the test instead of escaping from the
 * message loop. Each test gets its own temporary directory holding an instrument INI that selects
 * the VIRTUAL port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.IniFile;
using ATSIICore;
using ATSIICore.Targets;
using ATSIICore.UI;
using ATSIICore.Util;
using Handheld;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// Each target editor, opened through TargetShower with everything editable, takes a
    /// value typed into it into the target; a reading of the VIRTUAL handheld updates the open
    /// paper editor.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class TargetEditorTests
    {
        /// <summary>
        /// Thirty-one reflectance values, space-separated. The assertions parse the same string to
        /// compute the expected L*a*b*.
        /// </summary>
        private const string READING = "5.1 6.2 7.3 8.4 9.5 10.6 11.7 12.8 13.9 15 20 25 30 35 40 45 50 55 60 65 70 75 80 81 82 83 84 85 86 87 88.25";
        /// <summary>
        /// Every attribute type is passed, so each editor panel is enabled.
        /// </summary>
        private static readonly List<EAttributeType> All = Enum.GetValues(typeof(EAttributeType)).Cast<EAttributeType>().ToList();
        private string m_strDirectory;
        private Form m_parent;
        private TargetShower m_shower;
        private Exception m_failure;

        [SetUp]
        public void SetUp()
        {
            // A fresh directory per test keeps the INI files of different tests apart.
            m_strDirectory = Path.Combine(Path.GetTempPath(), "TargetEditorTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDirectory);
            File.WriteAllText(Path.Combine(m_strDirectory, "ATSIIInst.ini"), "[handhelddevice]\nenabled=1\nport=VIRTUAL\nIsThroughPCSerial=False\nIsHandheldSpectroEye=False\n");
            m_failure = null;
            m_parent = new Form();
            // Creating the control gives the parent form a handle before dialogs are shown over
            // it.
            m_parent.CreateControl();
            InstrumentOptions options = new InstrumentOptions(new INIFileFactory(m_strDirectory));
            m_shower = new TargetShower(m_parent, true, new DlgTargetInkEditorFactory(), new DlgTargetPaperEditorFactory(),
                new HandheldEventHelper(HandheldDeviceManager.GetInstance()), options, new ATS2IniFile(new INIFileFactory(m_strDirectory)));
            // The manager connects the port of the settings only at its first use, which may have
            // come before; the VIRTUAL port is connected here.
            HandheldDeviceManager.GetInstance().SetInstrumentOptions(options);
            HandheldDeviceManager.GetInstance().ConfigureDevice("VIRTUAL", false);
        }

        [TearDown]
        public void TearDown()
        {
            // The device manager is a shared singleton, so its device is removed after each test.
            HandheldDeviceManager.GetInstance().RemoveDevice();
            m_parent.Dispose();
            Directory.Delete(m_strDirectory, true);
        }

        private static ColorData Color(double dRefl)
        {
            // A flat curve: all 31 values equal dRefl.
            return new ColorData(Enumerable.Repeat(dRefl, 31).ToArray(), EIllumObs.D50, EDensityStatus.STATUS_T);
        }

        /// <summary>
        /// Opens an editor with popup and, once it shows, types text into the box named by path and
        /// confirms the editor.
        /// </summary>
        private void Edit(Func<DialogResult> popup, string text, params string[] path)
        {
            // The handler is registered before the popup, because the popup blocks until the
            // dialog closes.
            WhenShown<DlgTargetEditor>(dlg => Type(dlg, text, path));
            Assert.AreEqual(DialogResult.OK, popup());
            // Any failure from the step is raised only now, after the dialog has closed.
            ThrowFailure();
        }

        /// <summary>
        /// Walks down nested controls by name. Each Find searches recursively and requires exactly
        /// one match, and the last control found must be a TextBox.
        /// </summary>
        internal static void Type(Control dlg, string text, params string[] path)
        {
            ((TextBox)path.Aggregate(dlg, (c, name) => c.Controls.Find(name, true).Single())).Text = text;
        }

        /// <summary>
        /// Once a T (titled title, if given) shows, runs step on it as the user would, then closes it
        /// with OK.
        /// </summary>
        private void WhenShown<T>(Action<T> step, string title = null) where T : Form
        {
            // The handler is declared first so the delegate can unsubscribe itself.
            EventHandler onIdle = null;
            onIdle = delegate
            {
                // The title filter tells a file dialog apart from the editor when both are open.
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (title == null || f.Text == title));
                if (dlg == null)
                {
                    return;
                }
                // Unsubscribing before the step matters because the step may pump messages or open
                // another dialog, which would run this handler again.
                Application.Idle -= onIdle;
                try
                {
                    step(dlg);
                }
                catch (Exception ex)
                {
                    // Only the first failure is kept.
                    m_failure = m_failure ?? ex;
                }
                // OK is set even after a failure, so the modal loop still ends and the test does
                // not hang.
                dlg.DialogResult = DialogResult.OK;
            };
            Application.Idle += onIdle;
        }

        private void ThrowFailure()
        {
            if (m_failure != null)
            {
                throw m_failure;
            }
        }

        [Test]
        public void InkEditorSetsTheSolidDensity()
        {
            TargetInk ink = Target.CreateTargetInk(TargetColor.CreateSolid("Cyan", "Test", Color(30)), new int[0], EDeltaECalculation.LABCH, new TarTolDetailsController.TarTolsDetailsControllerTest.ValidPrintContrastMock());
            Edit(() => m_shower.PopupTargetInkEditor(ink, false, true, All, All, All), "1.45", "m_pnlTarTolDensity", "m_txtTarget");
            Assert.AreEqual(1.45, ink.SolidDensityTarTol.Target, 1e-9);
        }

        [Test]
        public void PaperEditorSetsLOnConfirm()
        {
            TargetPaper paper = Target.CreateTargetPaper(TargetColor.CreatePaper("White", "Test", Color(85)), EDeltaECalculation.LABCH);
            Edit(() => m_shower.PopupTargetPaperEditor(paper, true, false, All, All, All), "91.5", "m_pnlTarTolLAB", "m_txtL");
            Assert.AreEqual(91.5, paper.PaperLTarTol.Target, 1e-9);
        }

        [Test]
        public void OverprintEditorSetsTheActionTolerance()
        {
            TargetOverprint overprint = Target.CreateTargetOverprint(TargetColor.CreateOverprint("Test", "Cyan", "Test", Color(30), "Magenta", "Test", Color(20)), EDeltaECalculation.LABCH);
            Edit(() => m_shower.PopupTargetOverprintEditor(overprint, All, All, All), "0.12", "m_pnlTarTolDensity", "m_txtActionTolerance");
            Assert.AreEqual(0.12, overprint.OverprintDensityTarTol.ActionTolerance, 1e-9);
        }

        [Test]
        public void ThreeColorOverprintEditorSetsTheHueErrorControlTolerance()
        {
            Target3ColorOverprint overprint = Target.CreateTarget3ColorOverprint(TargetColor.Create3ColorOverprint("Test", "Cyan", "Test", Color(30),
                "Magenta", "Test", Color(20), "Yellow", "Test", Color(40)), EDeltaECalculation.LABCH);
            Edit(() => m_shower.PopupTarget3ColorOverprintEditor(overprint, All, All, All), "4.5", "m_pnlTarTolHueError", "m_txtControlTolerance");
            Assert.AreEqual(4.5, overprint.ThreeColorOverprintHueErrorTarTol.ControlTolerance, 1e-9);
        }

        [Test]
        public void GrayBalanceEditorSetsTheSecondDensity()
        {
            TargetGrayBalance gray = Target.CreateTargetGrayBalance(TargetColor.CreateGrayBalance("Test", "Cyan", "Test", Color(30), 50,
                "Magenta", "Test", Color(20), 40, "Yellow", "Test", Color(40), 40), EDeltaECalculation.LABCH);
            Edit(() => m_shower.PopupTargetGrayBalanceEditor(gray, All, All, All), "0.7", "m_pnlTarTolDensity2", "m_txtTarget");
            Assert.AreEqual(0.7, gray.GrayBalanceDensity2TarTol.Target, 1e-9);
        }

        /// <summary>
        /// A VIRTUAL-port reading while the ink editor is open becomes the ink's colour and its
        /// L*a*b* the L, a and b targets.
        /// </summary>
        [Test]
        public void VirtualReadingUpdatesTheOpenInkEditor()
        {
            TargetInk ink = Target.CreateTargetInk(TargetColor.CreateSolid("Cyan", "Test", Color(30)), new int[0], EDeltaECalculation.LABCH,
                new TarTolDetailsController.TarTolsDetailsControllerTest.ValidPrintContrastMock());
            WhenShown<DlgTargetEditor>(dlg =>
            {
                // The ASCII text is broadcast as if the device had sent it. DoEvents lets the
                // editor handle it before OK closes the dialog.
                HandheldDeviceManager.GetInstance().BroadcastBytes(System.Text.Encoding.ASCII.GetBytes(READING), null, null);
                Application.DoEvents();
            });
            Assert.AreEqual(DialogResult.OK, m_shower.PopupTargetInkEditor(ink, true, false, All, All, All));
            ThrowFailure();
            // The expected b* is computed from the same reading and rounded to two decimals.
            Assert.AreEqual(Math.Round(new ColorData(READING.Split(' ').Select(double.Parse).ToArray(), EIllumObs.D50, EDensityStatus.STATUS_T).GetLab().b, 2), ink.SolidBTarTol.Target, 1e-9);
        }

        /// <summary>
        /// Ctrl+T in the open paper editor replays a reflectance file, chosen in the file dialog,
        /// on the VIRTUAL port; the reading becomes the paper's colour, and its L* (targets keep two
        /// decimals) the L target on confirm.
        /// </summary>
        [Test]
        public void CtrlTReplaysAFileIntoTheOpenPaperEditor()
        {
            TargetPaper paper = Target.CreateTargetPaper(TargetColor.CreatePaper("White", "Test", Color(85)), EDeltaECalculation.LABCH);
            string strFile = Path.Combine(m_strDirectory, "reading.txt");
            File.WriteAllText(strFile, READING + "\n");
            WhenShown<DlgTargetEditor>(dlg =>
            {
                // Registered inside the editor's step, this waits for the file dialog by its
                // title. That dialog only opens once Ctrl+T is handled.
                WhenShown<Form>(files =>
                {
                    // Mono's file dialog: the name box is the ComboBox beside "File name:".
                    Control label = files.Controls.OfType<Label>().Single(l => l.Text == "File name:");
                    // The name box is taken to be the ComboBox nearest the label vertically.
                    files.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = strFile;
                    files.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                }, "Open virtual handheld scan file.");
                // OnKeyDown is protected, so it is invoked through reflection to deliver Ctrl+T to
                // the dialog.
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(dlg, new object[] { new KeyEventArgs(Keys.Control | Keys.T) });
            });
            Assert.AreEqual(DialogResult.OK, m_shower.PopupTargetPaperEditor(paper, true, true, All, All, All));
            ThrowFailure();
            Assert.AreEqual(Math.Round(new ColorData(READING.Split(' ').Select(double.Parse).ToArray(), EIllumObs.D50, EDensityStatus.STATUS_T).GetLab().L, 2), paper.PaperLTarTol.Target, 1e-9);
        }
    }
}
