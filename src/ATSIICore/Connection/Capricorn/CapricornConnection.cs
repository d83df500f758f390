using System;
using System.ComponentModel;
using AlraLio.ColorEnumerations;
using AlraLio.Timers;
using AlraLio.Utility;
using ATSIICore.Calibration;
using ATSIICore.CalibrationCheck;
using ATSIICore.CapricornPaperInfo;
using ATSIICore.Driver.Commands;
using ATSIICore.Connection.Instrument;
using ATSIICore.Errors;
using ATSIICore.Jobs;
using ATSIICore.Measurement;
using ATSIICore.Measurement.Capricorn;
using ATSIICore.SpotMeasurement;
using ATSIICore.Util;
using GenericGUI;
using Handheld;

namespace ATSIICore.Connection.Capricorn
{
    /// <summary>
    /// The Capricorn instrument as the program uses it: one Ethernet link (ThreadSafeInstrument at
    /// the instrument settings' name and port) kept alive by the keep-alive timer; the connection
    /// checks, white calibration with its reminder, spot measurements from the station button to the
    /// handheld listeners, the paper measurement dialog and the calibration-check report.
    /// </summary>
    public class CapricornConnection : IShowerHolder, IDensityStatusContainer, ILEDController, IMeasureCapricornPaperInfoLauncher,
        IPaperRefls, IJobColorSettings, IIntelliTraxConnectionModel, IDisposable
    {
        private readonly InstrumentOptions m_instrumentOptions;
        private readonly ShowerWaitDialog m_shower;
        private readonly ISynchronizeInvoke m_synchronizeInvoke;
        private readonly ThreadSafeInstrument m_instrument;
        private readonly CapricornInstrumentConnectionWrapper m_connection;
        private readonly CapricornCommandFactory m_commandFactory = new CapricornCommandFactory();
        private readonly SimpleResultErrorChecker m_errorChecker = new SimpleResultErrorChecker();
        private readonly UserErrors m_errors;
        private readonly CapricornConnectionCreator m_connectionCreator;
        private readonly KeepAliveTimer m_keepAliveTimer;
        private readonly CapricornStationButton m_stationButton;
        private readonly CapricornCalibrate m_calibrate;
        private readonly CalibrationMonitor m_calibrationMonitor;
        private readonly CalibrationCheckReportGenerator m_reportGenerator;
        private bool m_bSpotMeasurementConfigured;
        private readonly CapricornPaperInfoHolder m_paperInfo = new CapricornPaperInfoHolder();
        private Job m_job;

        public CapricornConnection(InstrumentOptions instrumentOptions, IConfigurationSettings configurationSettings,
            PressToolOptionsFromIniFile pressToolOptions, ShowerWaitDialog shower, ISynchronizeInvoke synchronizeInvoke)
        {
            m_synchronizeInvoke = synchronizeInvoke;
            m_instrumentOptions = instrumentOptions;
            m_shower = shower;
            m_errors = new UserErrors(shower);
            m_instrument = new ThreadSafeInstrument(instrumentOptions);
            m_connection = new CapricornInstrumentConnectionWrapper(m_instrument);
            m_connectionCreator = new CapricornConnectionCreator(m_connection, m_errors, m_commandFactory, m_errorChecker,
                instrumentOptions, configurationSettings);
            m_keepAliveTimer = new KeepAliveTimer(new SynchronizedTimer(KeepAliveTimer.DEFAULT_PING_TIME));
            m_keepAliveTimer.SetInstrument(m_instrument);
            m_stationButton = new CapricornStationButton(m_instrument);
            m_calibrate = new CapricornCalibrate(m_connectionCreator, m_connection, m_errors, m_errorChecker, m_errors,
                new CommandEncoderFactory(), new SystemDateTime(), this);
            m_reportGenerator = new CalibrationCheckReportGenerator(m_connection, m_commandFactory, m_errorChecker, new CalibrationCheckXMLConverter());
            m_calibrationMonitor = new CalibrationMonitor(m_calibrate, m_connectionCreator, shower, false, this, m_stationButton, pressToolOptions);
        }

        /// <summary>
        /// Raised (on the keep-alive's thread) when the instrument stopped answering.
        /// </summary>
        public event GenericEventWithBoolHandler InstrumentDisconnectEvent
        {
            add { m_keepAliveTimer.InstrumentDisconnectEvent += value; }
            remove { m_keepAliveTimer.InstrumentDisconnectEvent -= value; }
        }

        public CapricornConnectionCreator ConnectionCreator
        {
            get { return m_connectionCreator; }
        }

        public CalibrationMonitor CalibrationMonitor
        {
            get { return m_calibrationMonitor; }
        }

        public ICalibrate Calibrator
        {
            get { return m_calibrate; }
        }

        public ICapricornMeasurementMode MeasurementMode
        {
            get { return m_stationButton; }
        }

        public CalibrationCheckReportGenerator ReportGenerator
        {
            get { return m_reportGenerator; }
        }

        public ICapricornPaperInfoContainer PaperInfo
        {
            get { return m_paperInfo; }
        }

        public ShowerWaitDialog Shower
        {
            get { return m_shower; }
        }

        /// <summary>
        /// The open job, whose paper a measured paper is checked against; null while no job is open.
        /// </summary>
        public Job Job
        {
            set { m_job = value; }
        }

        public bool IsConnected()
        {
            return m_connectionCreator.IsConnected();
        }

        /// <summary>
        /// Connects and checks the instrument, starts the keep-alive and makes the instrument the
        /// handheld device (of the handheld device manager in Capricorn mode), whose spot measurements run on synchronizeInvoke's thread
        /// (the main window's; null: the thread that reports the station button).
        /// Throws an
        /// ExceptionIntelliTraxConnection that tells the user what went wrong.
        /// </summary>
        public void Connect()
        {
            string name = m_instrumentOptions.GetCapricornName();
            int iError = 0;
            m_connectionCreator.CreateConnection(name, (int)m_instrumentOptions.GetCapricornPort(), ref iError);
            m_connectionCreator.EstablishConnection(name);
            m_keepAliveTimer.Start();
            if (!m_bSpotMeasurementConfigured)
            {
                m_bSpotMeasurementConfigured = true;
                HandheldCapricornConfigurer.Configure(m_connection, m_commandFactory, m_synchronizeInvoke, m_stationButton, m_shower, false,
                    m_calibrationMonitor, this, m_paperInfo,
                    new CapricornPaperInfoMonitor(m_connectionCreator, m_paperInfo, m_stationButton, this), m_connectionCreator);
            }
            if (ApplicationOptions.IsCapricorn())
            {
                // In Capricorn mode the handheld device manager's device is this instrument; the handheld's own stored
                // port and link, which the manager overwrites with the instrument's (none), stay as they were.
                string strHandheldPort = m_instrumentOptions.GetHandheldPort();
                bool bHandheldThroughPCSerial = m_instrumentOptions.GetIsHandheldThroughPCSerial();
                HandheldDeviceManager.GetInstance().ConfigureDevice("", false);
                HandheldDeviceManager.GetInstance().StoreLastConnectedPort(strHandheldPort, bHandheldThroughPCSerial);
            }
        }

        /// <summary>
        /// With no job open, the paper is checked against the default paper.
        /// </summary>
        public ColorData GetPaperColorData()
        {
            return ATSIIConstants.GetDefaultPaperColorData(ATSIIConstants.ILLUMOBS, ATSIIConstants.EDENSITYSTATUS);
        }

        public EIllumObs GetIllumOBS()
        {
            return ATSIIConstants.ILLUMOBS;
        }

        public void WriteCalibrationCheckReport(string strReportFile)
        {
            m_reportGenerator.GenerateReport(strReportFile);
        }

        /// <summary>
        /// The paper measurement dialog, modal, with the station button in paper mode while it is open: Measure or a
        /// push measures the paper under the read head once no calibration is due, checks it against the open job's
        /// paper (the default paper while no job is open) and keeps its paper information for the spot measurements.
        /// </summary>
        public void Launch()
        {
            EStationButtonMode savedMode = m_stationButton.StationButtonMode;
            bool bSavedEnabled = m_stationButton.Enabled;
            using (DlgMeasureCapricornPaperInfo dialog = new DlgMeasureCapricornPaperInfo())
            {
                MeasureCapricornPaperInfoModel model = new MeasureCapricornPaperInfoModel(m_paperInfo,
                    new CapricornPaperMeasurer(m_commandFactory, m_connection, m_errorChecker), new MeasureCapricornPaperInfoVerifier(),
                    (IPaperRefls)m_job ?? this, (IJobColorSettings)m_job ?? this) { SynchronizingObject = dialog };
                m_stationButton.StationButtonMode = EStationButtonMode.PAPER;
                m_stationButton.PaperButtonListener = delegate { SynchronizedInvokeHelper.ExecuteOnCreateThread(dialog, model.OnMeasurePaperRequestedFromInstrument); };
                new MeasureCapricornPaperInfoPresenter(m_calibrationMonitor, model, m_stationButton, dialog, m_shower);
                try
                {
                    dialog.ShowDialog();
                }
                finally
                {
                    m_stationButton.PaperButtonListener = null;
                    m_stationButton.StationButtonMode = savedMode;
                    m_stationButton.SetEnableStationButtonPushedForMeasurement(bSavedEnabled);
                }
            }
        }

        public EDensityStatus GetCurrentDensityStatus()
        {
            return ATSIIConstants.EDENSITYSTATUS;
        }

        public void SetCalibrationErrorState()
        {
            m_connection.SendAndReceive(m_commandFactory.CreateGenericCommandBytes(CapricornCommand.LED_CALIBRATION_ERROR));
        }

        public void SetDefaultState()
        {
            m_connection.SendAndReceive(m_commandFactory.CreateGenericCommandBytes(CapricornCommand.LED_DEFAULT));
        }

        public void Disconnect()
        {
            m_keepAliveTimer.Stop();
            m_connectionCreator.Disconnect();
        }

        public void Dispose()
        {
            m_keepAliveTimer.Stop();
            m_connectionCreator.Dispose();
        }
    }
}
