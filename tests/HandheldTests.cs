using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using AlraLio.Utility;
using AlraLio.UI.Scalable.Form;
using AlraLio.Utility.IniFile;
using ATSII;
using ATSIICore;
using ATSIICore.Connection.Handheld.UI;
using ATSIICore.Util;
using GenericGUI;
using Handheld;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// Handheld instruments: Instrument > Handheld connection lists the serial ports, connects
    /// to the device stand-ins on their pseudo-terminals (stubs/Hosts/Handheld), calibrates and
    /// disconnects, and readings reach the handheld listeners; the VIRTUAL device replays bytes.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class HandheldTests
    {
        /// <summary>
        /// 31 values per reading. The polarized line differs from this one everywhere, so a swap of
        /// the two would be caught.
        /// </summary>
        private const string NO_FILTER = "5.1 6.2 7.3 8.4 9.5 10.6 11.7 12.8 13.9 15 20 25 30 35 40 45 50 55 60 65 70 75 80 81 82 83 84 85 86 87 88.25";
        private const string POLARIZED = "4.1 5.2 6.3 7.4 8.5 9.6 10.7 11.8 12.9 14 19 24 29 34 39 44 49 54 59 64 69 74 79 80 81 82 83 84 85 86 87.5";

        private string m_strDirectory;
        private string m_strReadings;
        private HandheldDeviceManager m_manager;
        private List<HandheldData> m_readings;

        /// <summary>
        /// Answers the presenter's message boxes in place of the user, and keeps them.
        /// </summary>
        private class RecordingShower : ShowerWaitDialog
        {
            public readonly List<string> Messages = new List<string>();

            public override void PopupMessageBoxWithTitle(string message, string title)
            {
                Messages.Add(title + ": " + message);
            }

            public override void PopupErrorMessageBox(Exception ex)
            {
                Messages.Add("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// The device stand-in: a SpectroEye or a 5XX on a pseudo-terminal linked at a /dev/ttyACM
        /// name, which Mono lists among the serial ports (first, before /dev/ttyS*).
        /// </summary>
        private class StandIn : IDisposable
        {
            private static int s_iStandIns;
            public readonly string Port;
            private readonly Process m_process;
            private readonly List<string> m_output = new List<string>();

            public StandIn(string strReadings, string strMode)
            {
                Port = String.Format("/dev/ttyACMhh{0}x{1}", Process.GetCurrentProcess().Id, ++s_iStandIns);
                // The path is relative to the test output directory.
                string exe = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory,
                    "../../../../stubs/Hosts/Handheld/bin/Debug/net48/HandheldDevice.exe"));
                // The exe and readings paths are quoted, since they may hold spaces.
                m_process = Process.Start(new ProcessStartInfo("mono", String.Format("\"{0}\" {1} \"{2}\" {3}", exe, Port, strReadings, strMode))
                {
                    UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
                });
                // e.Data is null at the end of the stream, which HasSaid skips.
                m_process.OutputDataReceived += (sender, e) => { lock (m_output) { m_output.Add(e.Data); } };
                m_process.BeginOutputReadLine();
                WaitFor("ready");
            }

            public void PressButton()
            {
                // An empty line stands for the device's button.
                m_process.StandardInput.WriteLine();
                m_process.StandardInput.Flush();
            }

            public void WaitFor(string strLine)
            {
                // 100 waits of 100 ms give up to 10 s.
                for (int i = 0; i < 100 && !HasSaid(strLine); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.IsTrue(HasSaid(strLine), "the stand-in did not report " + strLine);
            }

            public bool HasSaid(string strLine)
            {
                lock (m_output)
                {
                    return m_output.Any(l => l != null && l.StartsWith(strLine));
                }
            }

            public void Dispose()
            {
                m_process.StandardInput.Close();
                if (!m_process.WaitForExit(5000))
                {
                    m_process.Kill();
                }
                // This waits again after Kill, so the process has exited before it is disposed.
                m_process.WaitForExit();
                m_process.Dispose();
            }
        }

        [SetUp]
        public void SetUp()
        {
            m_strDirectory = Path.Combine(Path.GetTempPath(), "HandheldTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDirectory);
            m_strReadings = Path.Combine(m_strDirectory, "readings.txt");
            // Line one is the reading without filter, line two the polarized one.
            File.WriteAllLines(m_strReadings, new string[] { NO_FILTER, POLARIZED });
            // The manager is shared by all tests, so TearDown must remove the listener and the
            // device.
            m_manager = HandheldDeviceManager.GetInstance();
            m_readings = new List<HandheldData>();
            m_manager.AddHandheldListener(OnReading);
        }

        [TearDown]
        public void TearDown()
        {
            m_manager.RemoveHandheldListener(OnReading);
            m_manager.RemoveDevice();
            Directory.Delete(m_strDirectory, true);
        }

        private bool OnReading(EventHandheld e)
        {
            lock (m_readings)
            {
                m_readings.Add(e.Data);
            }
            return true;
        }

        private HandheldData WaitForReading()
        {
            // This waits up to 10 s for the first reading.
            for (int i = 0; i < 100 && m_readings.Count == 0; i++)
            {
                Thread.Sleep(100);
            }
            // Exactly one reading must arrive. A second would mean a broadcast was delivered twice
            // or after its listener was removed.
            Assert.AreEqual(1, m_readings.Count, "readings that reached the listener");
            return m_readings[0];
        }

        /// <summary>
        /// Instrument settings naming the port and the kind of handheld, given to the manager as the
        /// start gives them.
        /// </summary>
        private InstrumentOptions Options(string strPort, bool bSpectroEye, bool bThroughSerial = true)
        {
            // Mind the placeholder order: {2} is bThroughSerial and {1} is bSpectroEye. Booleans
            // are written as True or False.
            File.WriteAllText(Path.Combine(m_strDirectory, "ATSIIInst.ini"), String.Format(
                "[instrument]\ninstrumentname=127.0.0.1\n[handhelddevice]\nenabled=1\nport={0}\nIsThroughPCSerial={2}\nIsHandheldSpectroEye={1}\n",
                strPort, bSpectroEye, bThroughSerial));
            InstrumentOptions options = new InstrumentOptions(new INIFileFactory(m_strDirectory));
            m_manager.SetInstrumentOptions(options);
            return options;
        }

        /// <summary>
        /// Opens the dialog as Instrument > Handheld connection does and, once it shows, runs the
        /// steps on it as the user would; then closes it if it is still open.
        /// </summary>
        private static void InDialog(InstrumentOptions options, ShowerWaitDialog shower, Action<Form> steps)
        {
            // An exception in the Tick handler is raised inside the dialog's message loop. It is
            // kept and rethrown after Launch returns, with its own stack.
            ExceptionDispatchInfo failure = null;
            using (Form owner = new Form())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                // This gives the dialog 300 ms to show before the steps run.
                timer.Interval = 300;
                timer.Tick += delegate
                {
                    // Stopping first makes the steps run only once.
                    timer.Stop();
                    Form dialog = Application.OpenForms.OfType<DlgHandheldConnection>().First();
                    try
                    {
                        steps(dialog);
                    }
                    catch (Exception ex)
                    {
                        failure = ExceptionDispatchInfo.Capture(ex);
                    }
                    // Closing the dialog lets Launch return, even when a step failed.
                    if (dialog.Visible)
                    {
                        dialog.Close();
                    }
                };
                timer.Start();
                FrmMain.CreateHandheldConnectionLauncher(options, shower).Launch(owner);
            }
            if (failure != null)
            {
                failure.Throw();
            }
        }

        private static Control Find(Form dialog, string strName)
        {
            // Indexing [0] throws when no control has that name.
            return dialog.Controls.Find(strName, true)[0];
        }

        private static void Click(Form dialog, string strButton)
        {
            Button button = (Button)Find(dialog, strButton);
            // PerformClick does nothing on a disabled button, so the check makes such a click fail
            // the test.
            Assert.IsTrue(button.Enabled, strButton + " enabled");
            button.PerformClick();
        }

        private static void AssertValues(string strExpected, double[] actual)
        {
            // The invariant culture makes "88.25" parse the same under any locale.
            double[] expected = strExpected.Split(' ').Select(v => Double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Assert.AreEqual(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.AreEqual(expected[i], actual[i], 1e-9, "value " + i);
            }
        }

        [Test]
        public void DialogConnectsToTheSpectroEyeAndItsReadingReachesTheListener()
        {
            using (StandIn spectroEye = new StandIn(m_strReadings, "spectroeye"))
            {
                InstrumentOptions options = Options(spectroEye.Port, true);
                RecordingShower shower = new RecordingShower();
                InDialog(options, shower, dialog =>
                {
                    // The list box sits inside the control named m_lstbxPorts.
                    ListBox ports = Find(dialog, "m_lstbxPorts").Controls.OfType<ListBox>().First();
                    CollectionAssert.Contains(ports.Items, spectroEye.Port);
                    Assert.AreEqual(spectroEye.Port, ports.SelectedItem, "the last connected port is chosen");
                    Click(dialog, "m_btnConnect");
                });
                // No message box means the connection succeeded.
                CollectionAssert.IsEmpty(shower.Messages);
                Assert.IsTrue(m_manager.IsDeviceConnected);

                spectroEye.PressButton();

                // The user's reading without filter, and the polarized one the driver took after it.
                HandheldData reading = WaitForReading();
                AssertValues(NO_FILTER, reading.GetReflectanceArray());
                AssertValues(POLARIZED, reading.GetPolarizedRefls());
                Assert.IsNull(reading.GetD65Refls());
                // The file gives no densities: every density is the "none" value.
                Assert.AreEqual(-1d, reading.MeasuredDensity.v);
                Assert.AreEqual(-1d, reading.MeasuredDensity.c);
                // Disconnected while the SpectroEye still answers the driver's polling.
                m_manager.RemoveDevice();
            }
        }

        [Test]
        public void BusyPortAndWrongDeviceGiveTheDialogsErrors()
        {
            using (StandIn spectroEye = new StandIn(m_strReadings, "spectroeye"))
            {
                // A 5XX is expected on the SpectroEye's port.
                InstrumentOptions options = Options(spectroEye.Port, false);
                RecordingShower shower = new RecordingShower();
                SerialPortCommunicationHandler otherHolder = new SerialPortCommunicationHandler();
                // Another handler holds the port, so the first connect gets the busy-port error.
                Assert.IsTrue(otherHolder.OpenComPort(spectroEye.Port, true));
                InDialog(options, shower, dialog => Click(dialog, "m_btnConnect"));
                otherHolder.CloseComPort();
                // With the port free, the second connect reaches a SpectroEye while a 5XX is
                // expected, so it fails.
                InDialog(options, shower, dialog => Click(dialog, "m_btnConnect"));

                Assert.AreEqual(2, shower.Messages.Count);
                StringAssert.StartsWith("Connection Failure: COM port either does not exist or is being used by another application.", shower.Messages[0]);
                StringAssert.StartsWith("Connection Failure: Failed to connect to handheld device.", shower.Messages[1]);
                Assert.IsFalse(m_manager.IsDeviceConnected);
            }
        }

        [Test]
        public void The5XXReadsCalibratesAndDisconnects()
        {
            using (StandIn handheld5XX = new StandIn(m_strReadings, "5xx"))
            {
                // Last connected through the instrument: choosing the serial port way selects the
                // first port, the stand-in's.
                InstrumentOptions options = Options("127.0.0.1", false, false);
                RecordingShower shower = new RecordingShower();
                InDialog(options, shower, dialog =>
                {
                    Click(dialog, "m_btnConnectionSerial");
                    Click(dialog, "m_btnConnect");
                });
                CollectionAssert.IsEmpty(shower.Messages);
                Assert.IsTrue(m_manager.IsDeviceConnected);

                handheld5XX.PressButton();
                AssertValues(NO_FILTER, WaitForReading().GetReflectanceArray());

                InDialog(options, shower, dialog =>
                {
                    // Connect stays disabled while a device is connected.
                    Assert.IsFalse(Find(dialog, "m_btnConnect").Enabled);
                    Click(dialog, "m_btnCalibrate");
                    handheld5XX.WaitFor("calibrated");
                    Click(dialog, "m_btnDisconnect");
                    Assert.IsTrue(Find(dialog, "m_btnConnect").Enabled);
                });
                CollectionAssert.AreEqual(new string[] { "Handheld Calibration: Check your handheld and follow the instructions displayed." }, shower.Messages);
                Assert.IsFalse(m_manager.IsDeviceConnected);
                // The port is free again.
                SerialPortCommunicationHandler handler = new SerialPortCommunicationHandler();
                // The open succeeds only if the disconnect released the port.
                Assert.IsTrue(handler.OpenComPort(handheld5XX.Port, true));
                handler.CloseComPort();
            }
        }

        /// <summary>
        /// Live readings: a target editor takes the handheld's readings through the
        /// HandheldEventHelper while it is open; at the first use the helper connects the handheld
        /// the settings name, here the VIRTUAL replay device, whose bytes Ctrl+T broadcasts.
        /// </summary>
        [Test]
        public void EditorGetsTheVirtualDevicesReadingsUntilItRemovesItsListener()
        {
            InstrumentOptions options = Options("VIRTUAL", false, false);
            // The fixture's listener is removed, so only the helper adds it.
            m_manager.RemoveHandheldListener(OnReading);
            HandheldEventHelper helper = new HandheldEventHelper();
            using (DlgTemplate editor = new DlgTemplate())
            {
                helper.ConfigureHandheldListener(false, OnReading, editor, editor, options, new ATS2IniFile(new INIFileFactory(m_strDirectory)));
                Assert.IsTrue(m_manager.IsVirtualMode());

                m_manager.BroadcastBytes(System.Text.Encoding.ASCII.GetBytes(NO_FILTER), null, null);
                // After removal the second broadcast must not reach the listener. WaitForReading
                // checks that only one reading arrived.
                helper.RemoveHandheldListener(OnReading);
                m_manager.BroadcastBytes(System.Text.Encoding.ASCII.GetBytes(POLARIZED), null, null);
            }

            HandheldData reading = WaitForReading();
            AssertValues(NO_FILTER, reading.GetReflectanceArray());
            // The first broadcast carried no polarized bytes.
            Assert.IsNull(reading.GetPolarizedRefls());
        }

        /// <summary>
        /// The VIRTUAL SpectroEye, as Ctrl+T replays a file to it: it announces the measurement's
        /// start, then broadcasts the reflectances without filter and polarized.
        /// </summary>
        [Test]
        public void VirtualSpectroEyeAnnouncesTheStartThenBroadcastsBothFilters()
        {
            Options("VIRTUAL", true);
            // The device is configured directly, without the dialog.
            m_manager.ConfigureDevice("VIRTUAL", true);
            int iStarts = 0;
            m_manager.AddHandheldMeasurementStartListener(() => iStarts++);
            Assert.IsTrue(m_manager.HandheldMeasurementStartNotificationSupported);

            // The start notice comes before the bytes, as the replay sends it.
            m_manager.BroadcastHandheldMeasurementStart();
            m_manager.BroadcastBytes(System.Text.Encoding.ASCII.GetBytes(NO_FILTER), System.Text.Encoding.ASCII.GetBytes(POLARIZED), null);

            Assert.AreEqual(1, iStarts);
            HandheldData reading = WaitForReading();
            AssertValues(NO_FILTER, reading.GetReflectanceArray());
            AssertValues(POLARIZED, reading.GetPolarizedRefls());
        }
    }
}
