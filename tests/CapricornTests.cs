using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AlraLio.Utility.IniFile;
using ATSII;
using ATSIICore;
using ATSIICore.CapricornPaperInfo;
using ATSIICore.Connection.Capricorn;
using ATSIICore.Util;
using GenericGUI;
using Handheld;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// The Capricorn instrument, through the program's CapricornConnection to the
    /// instrument stand-in (stubs/Hosts/Capricorn) on 127.0.0.1: connect and keep-alive,
    /// calibration reminder, spot measurement from the station button, paper measurement,
    /// calibration-check report.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class CapricornTests
    {
        private const string SAMPLE = "5.1 6.2 7.3 8.4 9.5 10.6 11.7 12.8 13.9 15 20 25 30 35 40 45 50 55 60 65 70 75 80 81 82 83 84 85 86 87 88.25";
        private const string DENSITIES = "1.25 0.5 0.75 1.5";

        private string m_strDirectory;
        private string m_strReadings;
        private Process m_standIn;
        private readonly List<string> m_standInSaid = new List<string>();
        private RecordingShower m_shower;
        private CapricornConnection m_capricorn;
        private Form m_window;

        /// <summary>
        /// Answers the message boxes in place of the user and runs the long tasks at once.
        /// </summary>
        private class RecordingShower : ShowerWaitDialog
        {
            public readonly List<string> Messages = new List<string>();
            public int Questions;
            public bool CalibrateNow;

            public override void ShowWaitDialog(ILongTask task, object argument, string caption)
            {
                task.DoTask(argument);
            }

            public override bool PopupYesNoMessageBox(string message, string caption)
            {
                Questions++;
                return CalibrateNow;
            }

            public override bool PopupCancelMessageBoxWithImage(string message, string title, Image image)
            {
                return true;
            }

            public override void PopupMessageBoxWithImage(string message, string title, Image image)
            {
                Messages.Add(message);
            }

            public override void PopupMessageBox(string message)
            {
                Messages.Add(message);
            }

            public override void PopupErrorMessageBox(Exception ex)
            {
                Messages.Add("Error: " + ex.Message);
            }
        }

        [SetUp]
        public void SetUp()
        {
            m_strDirectory = Path.Combine(Path.GetTempPath(), "CapricornTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDirectory);
            m_standInSaid.Clear();
            m_strReadings = Path.Combine(m_strDirectory, "readings.txt");
            File.WriteAllLines(m_strReadings, new[] { SAMPLE, DENSITIES });
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            File.WriteAllLines(Path.Combine(m_strDirectory, "ATSIIInst.ini"), new[] { "[instrument]", "CapricornMode=1",
                "[capricorninstrument]", "instrumentname=127.0.0.1", "port=" + port });
            File.WriteAllLines(Path.Combine(m_strDirectory, "PressTool.ini"), new[] { "[Calibration]", "CalibrationInterval=1440", "CalibrationSnooze=0" });
            string exe = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory,
                "../../../../stubs/Hosts/Capricorn/bin/Debug/net48/CapricornInstrument.exe"));
            m_standIn = Process.Start(new ProcessStartInfo("mono", String.Format("\"{0}\" {1} \"{2}\"", exe, port, m_strReadings))
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            });
            m_standIn.OutputDataReceived += (sender, e) => { lock (m_standInSaid) { m_standInSaid.Add(e.Data); } };
            m_standIn.BeginOutputReadLine();
            WaitFor(() => StandInSaid("ready"));

            INIFileFactory iniFileFactory = new INIFileFactory(m_strDirectory);
            m_shower = new RecordingShower();
            // The main window, on whose thread the spot measurements run (Invoke needs its handle).
            m_window = new Form();
            IntPtr handle = m_window.Handle;
            m_capricorn = new CapricornConnection(new InstrumentOptions(iniFileFactory),
                ConfigurationSettingsFactory.GetConfigurationSettings(EApplicationType.EASYTRAX), new PressToolOptionsFromIniFile(iniFileFactory), m_shower, m_window);
            m_capricorn.Connect();
        }

        [TearDown]
        public void TearDown()
        {
            m_capricorn.Dispose();
            m_window.Dispose();
            Process.Start("kill", "-CONT " + m_standIn.Id).WaitForExit();
            m_standIn.StandardInput.Close();
            if (!m_standIn.WaitForExit(5000))
            {
                m_standIn.Kill();
            }
            m_standIn.Dispose();
            Directory.Delete(m_strDirectory, true);
        }

        private bool StandInSaid(string line)
        {
            return TimesStandInSaid(line) > 0;
        }

        private int TimesStandInSaid(string line)
        {
            lock (m_standInSaid)
            {
                return m_standInSaid.Count(said => said == line);
            }
        }

        /// <summary>
        /// Runs the window's messages until the condition holds.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            Assert.IsTrue(condition());
        }

        [Test]
        public void ConnectsAndTheKeepAliveSeesTheInstrumentStopAnswering()
        {
            Assert.IsTrue(m_capricorn.IsConnected());
            Assert.IsTrue(StandInSaid("ST") && StandInSaid("TL"));
            bool bDisconnected = false;
            m_capricorn.InstrumentDisconnectEvent += delegate { bDisconnected = true; };
            WaitFor(() => StandInSaid("KA"));
            Assert.IsFalse(bDisconnected);

            Process.Start("kill", "-STOP " + m_standIn.Id).WaitForExit();
            WaitFor(() => bDisconnected);
            Assert.IsFalse(m_capricorn.IsConnected());
        }

        [Test]
        public void TheReminderCalibratesOnYesAndLetsTheMeasurementGoOnOnNo()
        {
            // The stand-in was last calibrated two days ago; the interval is a day.
            Assert.IsTrue(m_capricorn.CalibrationMonitor.CheckForCalibration());
            Assert.AreEqual(1, m_shower.Questions);
            Assert.IsFalse(StandInSaid("CA"));

            m_shower.CalibrateNow = true;
            Assert.IsFalse(m_capricorn.CalibrationMonitor.CheckForCalibration());
            Assert.AreEqual(2, m_shower.Questions);
            Assert.IsTrue(StandInSaid("CA"));
            StringAssert.DoesNotStartWith("Calibration Failed", m_shower.Messages.Single());

            // The instrument now reports the new calibration time: nothing is due.
            Assert.IsTrue(m_capricorn.CalibrationMonitor.CheckForCalibration());
            Assert.AreEqual(2, m_shower.Questions);
        }

        /// <summary>
        /// Turns Capricorn mode on or off, the program's other modes kept.
        /// </summary>
        private static void SetCapricornMode(bool bCapricorn)
        {
            EApplicationMode mode = ApplicationOptions.IsDensityOnly() ? EApplicationMode.DENSITY_MODE : EApplicationMode.SPECTRAL_MODE;
            ApplicationOptions.SetApplicationMode(mode, ApplicationOptions.IsBelrero(), ApplicationOptions.ApplicationType, bCapricorn);
        }

        /// <summary>
        /// With no paper measured, a push opens the paper measurement dialog over the main window, and the window system's close ends it
        /// without measuring; the next push opens it again, a push while it is open measures the paper (against the default paper: no job
        /// is open) and closes it; the next push takes the spot measurement.
        /// </summary>
        [Test]
        public void TheStationButtonMeasuresThePaperInTheDialogThenTakesASpotMeasurement()
        {
            double[] paper = ATSIIConstants.GetDefaultPaperColorData(ATSIIConstants.ILLUMOBS, ATSIIConstants.EDENSITYSTATUS).GetRefls();
            File.WriteAllLines(m_strReadings, new[] { String.Join(" ", paper.Select(r => r.ToString("R", System.Globalization.CultureInfo.InvariantCulture))), DENSITIES });
            List<HandheldData> readings = new List<HandheldData>();
            HandheldDelegate listener = e => { lock (readings) { readings.Add(e.Data); } return true; };
            bool bCapricorn = ApplicationOptions.IsCapricorn();
            SetCapricornMode(true);
            HandheldDeviceManager manager = HandheldDeviceManager.GetInstance();
            try
            {
                // Connecting again, now in Capricorn mode: the instrument becomes the manager's device.
                m_capricorn.Connect();
                manager.AddHandheldListener(listener);
                WaitFor(() => StandInSaid("SE"));
                // Calibrated now, so that no calibration reminder comes between the pushes.
                Assert.IsTrue(m_capricorn.CalibrationMonitor.Calibrate());
                // The user pushes the button while the main window runs, as Application.Run runs it in the program: the first
                // push opens the dialog, which the user closes as the window system closes it: it goes without measuring. The
                // second push opens it again, the third measures the paper and closes it, the fourth takes the spot measurement.
                bool bClosedWithoutMeasuring = false;
                Thread user = new Thread(() =>
                {
                    PushStationButton();
                    Form closed = null;
                    SpinWait.SpinUntil(() => (closed = PaperDialog()) != null, 10000);
                    CloseAsTheWindowSystemDoes(closed, m_window);
                    SpinWait.SpinUntil(() => closed.IsDisposed && m_capricorn.MeasurementMode.StationButtonMode == EStationButtonMode.SPOT, 10000);
                    bClosedWithoutMeasuring = closed.IsDisposed && !StandInSaid("MP");
                    PushStationButton();
                    Form dialog = null;
                    SpinWait.SpinUntil(() => (dialog = PaperDialog()) != null, 10000);
                    PushStationButton();
                    SpinWait.SpinUntil(() => dialog.IsDisposed && m_capricorn.MeasurementMode.StationButtonMode == EStationButtonMode.SPOT, 10000);
                    PushStationButton();
                    SpinWait.SpinUntil(() => { lock (readings) { return readings.Count == 1; } }, 10000);
                    m_window.BeginInvoke((MethodInvoker)m_window.Close);
                });
                user.Start();
                m_window.ShowDialog();
                user.Join();
                Assert.IsTrue(bClosedWithoutMeasuring);
                Assert.IsTrue(m_capricorn.PaperInfo.IsCapricornPaperInfoAvailable());
                // What the program showed and what the stand-in was told, should the spot reading not come. The stand-in's output
                // is still read on another thread.
                string strSaid;
                lock (m_standInSaid)
                {
                    strSaid = String.Join(",", m_standInSaid);
                }
                Assert.AreEqual(1, readings.Count, String.Join("; ", m_shower.Messages) + " | " + strSaid);
            }
            finally
            {
                manager.RemoveHandheldListener(listener);
                manager.RemoveDevice();
                SetCapricornMode(bCapricorn);
            }
            Assert.AreEqual(paper, readings[0].GetReflectanceArray());
            Assert.AreEqual(1.25, readings[0].MeasuredDensity.v);
            Assert.AreEqual(1.5, readings[0].MeasuredDensity.y);
        }

        /// <summary>
        /// The open paper measurement dialog, or null, asked from another thread than the main window's.
        /// </summary>
        private Form PaperDialog()
        {
            return (Form)m_window.Invoke((Func<Form>)(() => Application.OpenForms.OfType<DlgMeasureCapricornPaperInfo>().FirstOrDefault()));
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct XClientMessageEvent
        {
            public int type;
            public IntPtr serial;
            public int send_event;
            public IntPtr display;
            public IntPtr window;
            public IntPtr message_type;
            public int format;
            public IntPtr data0, data1, data2, data3, data4;
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool bOnlyIfExists);

        [DllImport("libX11")]
        private static extern int XSendEvent(IntPtr display, IntPtr window, bool bPropagate, IntPtr mask, ref XClientMessageEvent e);

        [DllImport("libX11")]
        private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Closes the form as the window manager closes a window, with the keyboard focus still on the window under it (where
        /// the pointer was): a WM_DELETE_WINDOW ClientMessage to its X window.
        /// </summary>
        private static void CloseAsTheWindowSystemDoes(Form form, Form focused)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XSetInputFocus(display, (IntPtr)focused.Invoke((Func<IntPtr>)(() => focused.Handle)), 2, IntPtr.Zero);
            XClientMessageEvent close = new XClientMessageEvent
            {
                type = 33, // ClientMessage
                window = (IntPtr)form.Invoke((Func<IntPtr>)(() => form.Handle)),
                message_type = XInternAtom(display, "WM_PROTOCOLS", false),
                format = 32,
                data0 = XInternAtom(display, "WM_DELETE_WINDOW", false)
            };
            XSendEvent(display, close.window, false, IntPtr.Zero, ref close);
            XCloseDisplay(display);
        }

        private void PushStationButton()
        {
            m_standIn.StandardInput.WriteLine();
            m_standIn.StandardInput.Flush();
        }

        /// <summary>
        /// Connecting in Capricorn mode, with the start's instrument settings in the handheld device manager, leaves the
        /// handheld's stored port (VIRTUAL) as it was.
        /// </summary>
        [Test]
        public void ConnectingInCapricornModeLeavesTheHandheldsStoredPort()
        {
            File.AppendAllLines(Path.Combine(m_strDirectory, "ATSIIInst.ini"), new[] { "[handhelddevice]", "enabled=1", "port=VIRTUAL" });
            InstrumentOptions options = new InstrumentOptions(new INIFileFactory(m_strDirectory));
            HandheldDeviceManager.GetInstance().SetInstrumentOptions(options);
            bool bCapricorn = ApplicationOptions.IsCapricorn();
            SetCapricornMode(true);
            try
            {
                m_capricorn.Connect();
            }
            finally
            {
                HandheldDeviceManager.GetInstance().RemoveDevice();
                SetCapricornMode(bCapricorn);
            }
            Assert.AreEqual("VIRTUAL", options.GetHandheldPort());
        }

        /// <summary>
        /// Instrument > Measure paper with a job open: Measure on a paper far from the job's flat 88 % paper is refused with
        /// the model's reason and the dialog stays open; Measure on the job's paper keeps it and closes the dialog.
        /// </summary>
        [Test]
        public void MeasurePaperFromTheMenuKeepsOnlyTheJobsPaper()
        {
            // A calibration now: the reminder does not ask.
            m_capricorn.Calibrator.Calibrate();
            InConnectedMainWindow(main =>
            {
                main.CreateJob(new ShowerWaitDialog(), JobTests.StoreTemplateProject(), "job 1");
                string strRefusal = null, strReason = null;
                JobTests.ClickMenu(main, "&Instrument", "Measure &paper", dialog =>
                {
                    using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        // The refusal shows while WaitFor runs the dialog's messages, where the menu's answers don't reach.
                        timer.Tick += delegate
                        {
                            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible && form != dialog);
                            if (box != null)
                            {
                                strReason = box.Text;
                                strRefusal = JobTests.MessageBoxText(box);
                                box.DialogResult = DialogResult.OK;
                            }
                        };
                        timer.Start();
                        Press(dialog, "Measure");
                        WaitFor(() => strRefusal != null);
                    }
                    Assert.IsTrue(dialog.Visible);
                    File.WriteAllLines(m_strReadings, new[] { String.Join(" ", Enumerable.Repeat("88", 31)), DENSITIES });
                    Press(dialog, "Measure");
                    WaitFor(() => dialog.DialogResult == DialogResult.OK);
                });
                Assert.AreEqual("Paper measurement failed.", strRefusal);
                StringAssert.StartsWith("Measured paper was inconsistent with the job's defined paper.", strReason);
                Assert.AreEqual(2, TimesStandInSaid("MP"));
            });
        }

        /// <summary>
        /// Instrument > Calibrate asks each time, due or not: OK calibrates and tells so, and it asks again at once.
        /// </summary>
        [Test]
        public void CalibrateFromTheMenuAsksEachTime()
        {
            InConnectedMainWindow(main =>
            {
                for (int iCalibration = 1; iCalibration <= 2; iCalibration++)
                {
                    string strTold = null;
                    JobTests.ClickMenu(main, "&Instrument", "Ca&librate", form =>
                    {
                        Assert.AreEqual("Instrument Calibration", form.Text);
                        Press(form, "OK");
                    }, wait => WaitFor(() => wait.DialogResult != DialogResult.None), box =>
                    {
                        strTold = JobTests.MessageBoxText(box);
                        box.DialogResult = DialogResult.OK;
                    });
                    StringAssert.StartsWith("Calibration was successfully completed.", strTold);
                    Assert.AreEqual(iCalibration, TimesStandInSaid("CA"));
                }
            });
        }

        /// <summary>
        /// The main window in Capricorn mode with this stand-in's instrument settings, the instrument connected through
        /// Instrument > Handheld connection for the steps (the stand-in serves one link at a time), and disconnected there
        /// after them.
        /// </summary>
        private void InConnectedMainWindow(Action<FrmMain> steps)
        {
            m_capricorn.Disconnect();
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../settings/ATSII.ini"), Path.Combine(m_strDirectory, "ATSII.ini"));
            bool bCapricorn = ApplicationOptions.IsCapricorn();
            SetCapricornMode(true);
            try
            {
                using (FrmMain main = JobTests.OpenMainWindow(m_strDirectory))
                {
                    JobTests.ClickMenu(main, "&Instrument", "&Handheld connection", form => { Press(form, "Connect"); form.DialogResult = DialogResult.OK; });
                    steps(main);
                    JobTests.ClickMenu(main, "&Instrument", "&Handheld connection", form => { Press(form, "Disconnect"); form.DialogResult = DialogResult.OK; });
                }
            }
            finally
            {
                HandheldDeviceManager.GetInstance().RemoveDevice();
                SetCapricornMode(bCapricorn);
            }
        }

        private static void Press(Control parent, string strButton)
        {
            Func<Control, IEnumerable<Control>> all = null;
            all = control => control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(all(child)));
            all(parent).OfType<Button>().Single(button => button.Text == strButton).PerformClick();
        }

        [Test]
        public void TheCalibrationCheckReportHasItsLabelsAndTwoDecimalValues()
        {
            string report = Path.Combine(m_strDirectory, "CalibrationCheck.xml");
            m_capricorn.WriteCalibrationCheckReport(report);
            XmlDocument document = new XmlDocument();
            document.Load(report);
            Assert.AreEqual("L* Target", document.DocumentElement["LTarget_text"].InnerText);
            Assert.AreEqual(16.44, double.Parse(document.GetElementsByTagName("Target")[0].InnerText, System.Threading.Thread.CurrentThread.CurrentCulture));
            Assert.AreEqual(2, document.GetElementsByTagName("DeltaECMC2000")[0].InnerText.Split(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0])[1].Length);
        }
    }
}
