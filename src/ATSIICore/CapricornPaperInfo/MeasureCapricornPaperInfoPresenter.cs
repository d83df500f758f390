using ATSIICore.Calibration;
using GenericGUI;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// The paper measurement dialog: the Measure button or the station button (in paper mode)
    /// measures the paper once the calibration is not due; the station button measures only while
    /// no measurement runs. A finished measurement closes the dialog, unless it runs without one.
    /// </summary>
    public class MeasureCapricornPaperInfoPresenter
    {
        private readonly ICalibrationChecker m_calibrationChecker;
        private readonly IMeasureCapricornPaperInfoModel m_model;
        private readonly ISimpleStationButtonPushedEnabler m_stationButton;
        private readonly IMeasureCapricornPaperInfoView m_view;
        private readonly Shower m_shower;
        private readonly bool m_bShowUI;

        public MeasureCapricornPaperInfoPresenter(ICalibrationChecker calibrationChecker, IMeasureCapricornPaperInfoModel model,
            ISimpleStationButtonPushedEnabler stationButton, IMeasureCapricornPaperInfoView view, Shower shower)
            : this(calibrationChecker, model, stationButton, view, shower, true)
        {
        }

        public MeasureCapricornPaperInfoPresenter(ICalibrationChecker calibrationChecker, IMeasureCapricornPaperInfoModel model,
            ISimpleStationButtonPushedEnabler stationButton, IMeasureCapricornPaperInfoView view, Shower shower, bool bShowUI)
        {
            m_calibrationChecker = calibrationChecker;
            m_model = model;
            m_stationButton = stationButton;
            m_view = view;
            m_shower = shower;
            m_bShowUI = bShowUI;
            // Each subscription here is undone in ShutdownPresenter; until then the model keeps
            // the presenter reachable.
            m_model.MeasurePaperCompletedEvent += OnMeasurePaperCompleted;
            m_model.MeasurePaperErrorEvent += OnMeasurePaperError;
            m_model.MeasureRequestFromModelEvent += OnMeasurePaper;
            m_view.MeasurePaperEvent += OnMeasurePaper;
            // Closing the dialog shuts the presenter down.
            m_view.CloseDialogEvent += ShutdownPresenter;
            m_view.MeasurePaperEnabled = true;
            m_stationButton.SetEnableStationButtonPushedForMeasurement(true);
        }

        /// <summary>
        /// Stops listening to the model, the view and the station button.
        /// </summary>
        public void ShutdownPresenter()
        {
            m_stationButton.SetEnableStationButtonPushedForMeasurement(false);
            m_model.MeasurePaperCompletedEvent -= OnMeasurePaperCompleted;
            m_model.MeasurePaperErrorEvent -= OnMeasurePaperError;
            m_model.MeasureRequestFromModelEvent -= OnMeasurePaper;
            m_view.MeasurePaperEvent -= OnMeasurePaper;
            m_view.CloseDialogEvent -= ShutdownPresenter;
        }

        private void OnMeasurePaper()
        {
            // Disabled first, so a second station press cannot start another measurement during
            // the calibration check or the measurement.
            m_stationButton.SetEnableStationButtonPushedForMeasurement(false);
            // When calibration is due nothing starts; only the station button needs re-enabling,
            // as the Measure button was never disabled.
            if (!m_calibrationChecker.CheckForCalibration())
            {
                m_stationButton.SetEnableStationButtonPushedForMeasurement(true);
                return;
            }
            m_view.MeasurePaperEnabled = false;
            m_view.ShowBusyIndicator = true;
            // Returns at once; the busy indicator stays until the completed or error event
            // arrives.
            m_model.PerformMeasurePaperCommand();
        }

        private void OnMeasurePaperCompleted()
        {
            m_view.ShowBusyIndicator = false;
            m_view.MeasurePaperEnabled = true;
            // With a UI the dialog closes and the presenter stops listening; without one it keeps
            // listening and re-arms the station button for the next paper.
            if (m_bShowUI)
            {
                m_view.CloseDialog();
                ShutdownPresenter();
            }
            else
            {
                m_stationButton.SetEnableStationButtonPushedForMeasurement(true);
            }
        }

        private void OnMeasurePaperError(string message)
        {
            m_view.ShowBusyIndicator = false;
            m_view.MeasurePaperEnabled = true;
            m_shower.PopupErrorMessageBox("Paper measurement failed.", message);
            // Re-armed after the error box so the paper can be measured again.
            m_stationButton.SetEnableStationButtonPushedForMeasurement(true);
        }
    }
}
