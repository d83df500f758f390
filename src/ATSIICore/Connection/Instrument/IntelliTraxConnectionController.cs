using System;
using ATSIICore.Connection.Capricorn;
using ATSIICore.Exceptions;
using ATSIICore.Measurement;
using AlraLio.Help.UI;
using GenericGUI;

namespace ATSIICore.Connection.Instrument
{
    /// <summary>
    /// Runs the instrument connection dialog: connects and disconnects the instrument, calibrates it
    /// with the station button in calibrate mode, and writes the calibration-check report.
    /// </summary>
    public class IntelliTraxConnectionController
    {
        private readonly IIntelliTraxConnectionModel m_model;
        private readonly IIntelliTraxConnectionView m_view;
        private readonly ShowerWaitDialog m_shower;
        private readonly CalibrationCheckReportGenerator m_reportGenerator;
        private readonly HelpShower m_helpShower;
        private readonly TestableApplicationOptions m_applicationOptions;
        private readonly ILEDController m_ledController;
        private readonly ICapricornMeasurementMode m_measurementMode;

        public IntelliTraxConnectionController(IIntelliTraxConnectionModel model, IIntelliTraxConnectionView view, ShowerWaitDialog shower,
            CalibrationCheckReportGenerator reportGenerator, HelpShower helpShower, TestableApplicationOptions applicationOptions,
            ILEDController ledController, ICapricornMeasurementMode measurementMode)
        {
            m_model = model;
            m_view = view;
            m_shower = shower;
            m_reportGenerator = reportGenerator;
            m_helpShower = helpShower;
            m_applicationOptions = applicationOptions;
            m_ledController = ledController;
            m_measurementMode = measurementMode;
            // The controller only listens to the view; the view's buttons do nothing until these
            // handlers are attached.
            m_view.ConnectEvent += OnConnect;
            m_view.DisconnectEvent += OnDisconnect;
            m_view.CalibrateEvent += OnCalibrate;
            m_view.CalibrationCheckReportEvent += OnCalibrationCheckReport;
            // The buttons start out matching the model, so a dialog opened on a connected
            // instrument offers Disconnect and Calibrate.
            m_view.Connected = m_model.IsConnected();
        }

        private void OnConnect()
        {
            try
            {
                m_model.Connect();
            }
            catch (ExceptionIntelliTraxConnection ex)
            {
                // The message joins the description and the details on separate lines, under the
                // "Connection" caption.
                m_shower.PopupErrorMessageBox(ex.ErrorDescription + Environment.NewLine + ex.ErrorDetails,
                    ResourceBundleATSIICore.GetResourceBundle().GetString("Connection"));
            }
            // Refreshed after a failed attempt as well, so the buttons follow the model's actual
            // state.
            m_view.Connected = m_model.IsConnected();
        }

        private void OnDisconnect()
        {
            m_model.Disconnect();
            m_view.Connected = m_model.IsConnected();
        }

        /// <summary>
        /// Runs Calibrate on the wait dialog's task.
        /// </summary>
        private class CalibrationTask : ILongTask
        {
            /// <summary>
            /// Stays false unless DoTask ran and Calibrate returned true.
            /// </summary>
            public bool Success;

            public void DoTask(object calibrator)
            {
                // Any argument that is not an ICalibrate throws InvalidCastException.
                Success = ((ICalibrate)calibrator).Calibrate();
            }
        }

        private void OnCalibrate()
        {
            Calibrate(m_model.Calibrator, m_shower, m_applicationOptions.IsCapricorn, m_ledController, m_measurementMode);
        }

        /// <summary>
        /// Calibrates after the user's go-ahead, with the station button in calibrate mode, and tells how it went; the
        /// connection dialog's Calibrate and Instrument > Calibrate.
        /// </summary>
        public static void Calibrate(ICalibrate calibrator, ShowerWaitDialog shower, bool bCapricorn, ILEDController ledController,
            ICapricornMeasurementMode measurementMode)
        {
            // Saved before the switch so the finally restores it on every exit: a refused setup, a
            // failed calibration or an exception.
            EStationButtonMode savedMode = measurementMode.StationButtonMode;
            try
            {
                measurementMode.StationButtonMode = EStationButtonMode.CALIBRATE;
                // False means no go-ahead: return with no message and no LED change, though the
                // finally still restores the mode.
                if (!calibrator.SetupCalibration())
                {
                    return;
                }
                CalibrationTask task = new CalibrationTask();
                shower.ShowWaitDialog(task, calibrator, ResourceBundleATSIICore.GetResourceBundle().GetString("Calibrating"));
                if (task.Success)
                {
                    // On a Capricorn the success message also asks for the plaque's protective
                    // cover to be put back.
                    shower.PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString(bCapricorn
                        ? "Calibration was successfully completed. To protect the calibration plaque, please position the calibration plaque protective cover back in place."
                        : "Calibration Success."));
                }
                else
                {
                    // The error LED state is set before the failure message and put back to
                    // default after the message box call.
                    ledController.SetCalibrationErrorState();
                    shower.PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString("Calibration Failed.  Please verify calibration plaque is clean and try again."));
                    ledController.SetDefaultState();
                }
            }
            finally
            {
                measurementMode.StationButtonMode = savedMode;
            }
        }

        private void OnCalibrationCheckReport()
        {
            string strReportFile = m_view.AskReportFile();
            // Null means the save dialog was cancelled; nothing is written.
            if (strReportFile == null)
            {
                return;
            }
            try
            {
                m_reportGenerator.GenerateReport(strReportFile);
            }
            catch (Exception ex)
            {
                // Any failure of the report goes to an error box instead of out of the button
                // handler.
                m_shower.PopupErrorMessageBox(ex);
            }
        }
    }
}
