/*
 * Exercises the Capricorn paper-measurement presenter against strict Rhino Mocks of its
 * calibration checker, model, station-button enabler, view and Shower. Each test records expected
 * calls on the mocks, then replays them and raises one of the events the presenter subscribed to.
 * The recorded calls define exactly what the presenter must do in response. SetupImpl records the
 * constructor's subscriptions and initial view state for every test. It also keeps the event
 * raisers in fields so tests can fire view or model events. Tests that build a second presenter
 * close the stored one first, then record a fresh set of constructor expectations.
 */
using ATSIICore.CapricornPaperInfo;
using ATSIICore.Calibration;
using GenericGUI;
using NUnit.Framework;
using Rhino.Mocks;
using Rhino.Mocks.Interfaces;
using AlraLio.Utility.Rhino;

namespace ATSIICore.CapricornPaperInfo
{
    [TestFixture]
    public class TestMeasureCapricornPaperInfoPresenter : MockTestClass
    {
        private ICalibrationChecker calibrationCheckerMock;

        private IMeasureCapricornPaperInfoModel modelMock;

        private ISimpleStationButtonPushedEnabler stationButtonEnablerMock;

        private IMeasureCapricornPaperInfoView viewMock;

        private Shower showerMock;

        /// <summary>
        /// ExpectConstructor fills these raisers from the recorded subscriptions. Raising one
        /// invokes whatever handler the presenter attached to that mock event.
        /// </summary>
        private IEventRaiser measurePaperEventRaiser;

        private IEventRaiser measurePaperCompletedEventRaiser;

        private IEventRaiser measurePaperRequestFromModelEventRaiser;
        
        private IEventRaiser measurePaperErrorEventRaiser;

        private IEventRaiser closeDialogEventRaiser;

        protected override void SetupImpl()
        {
            // CreateMock yields strict mocks, so any call on them not recorded below or in the
            // test fails verification.
            calibrationCheckerMock = Mocks.CreateMock<ICalibrationChecker>();
            modelMock = Mocks.CreateMock<IMeasureCapricornPaperInfoModel>();
            stationButtonEnablerMock = Mocks.CreateMock<ISimpleStationButtonPushedEnabler>();
            viewMock = Mocks.CreateMock<IMeasureCapricornPaperInfoView>();
            showerMock = Mocks.CreateMock<Shower>();
            
            // This is recorded before the presenter is stored. Every test therefore starts by
            // expecting that construction subscribes to five events, enables the measure button
            // and enables station-button measurement.
            ExpectConstructor();
            StoreConstructor(() => new MeasureCapricornPaperInfoPresenter(calibrationCheckerMock, modelMock, stationButtonEnablerMock, viewMock, showerMock));
        }
        
        /// <summary>
        /// In record mode, subscribing with null records the subscription. IgnoreArguments lets the
        /// presenter's real handler match, and GetEventRaiser returns the handle used later to fire
        /// that event. Calling this again records another round of subscriptions and overwrites all
        /// five raiser fields.
        /// </summary>
        private void ExpectConstructor()
        {
            modelMock.MeasurePaperCompletedEvent += null;
            measurePaperCompletedEventRaiser = LastCall.IgnoreArguments().GetEventRaiser();
            modelMock.MeasurePaperErrorEvent += null;
            measurePaperErrorEventRaiser = LastCall.IgnoreArguments().GetEventRaiser();
            modelMock.MeasureRequestFromModelEvent += null;
            measurePaperRequestFromModelEventRaiser = LastCall.IgnoreArguments().GetEventRaiser();
            viewMock.MeasurePaperEvent += null;
            measurePaperEventRaiser = LastCall.IgnoreArguments().GetEventRaiser();
            viewMock.CloseDialogEvent += null;
            closeDialogEventRaiser = LastCall.IgnoreArguments().GetEventRaiser();
            viewMock.MeasurePaperEnabled = true;
            stationButtonEnablerMock.SetEnableStationButtonPushedForMeasurement(true);
        }

        [Test]
        public void TestConstructor()
        {
            // The action is empty, so the test passes only if constructing the stored presenter
            // meets the expectations recorded in SetupImpl and does nothing more.
            ReplayAndVerify(() => { });
        }

        [Test]
        public void TestMeasurePaperButtonClicked()
        {
            // On the normal path the station button is disabled and the checker reports
            // calibration. Then the measure button is disabled, the busy indicator is shown and
            // the model is told to measure.
            stationButtonEnablerMock.SetEnableStationButtonPushedForMeasurement(false);
            Expect.Call(calibrationCheckerMock.CheckForCalibration()).Return(true);
            viewMock.MeasurePaperEnabled = false;
            viewMock.ShowBusyIndicator = true;
            modelMock.PerformMeasurePaperCommand();
            
            ReplayAndVerify(() =>
                                {
                                    measurePaperEventRaiser.Raise();
                                });
        }

        [Test]
        public void TestMeasurePaperButtonClickedPerformedCalibration()
        {
            stationButtonEnablerMock.SetEnableStationButtonPushedForMeasurement(false);
            // When the checker returns false, station-button measurement is disabled and
            // re-enabled, and no view or model call is allowed.
            Expect.Call(calibrationCheckerMock.CheckForCalibration()).Return(false);
            stationButtonEnablerMock.SetEnableStationButtonPushedForMeasurement(true);

            ReplayAndVerify(() =>
            {
                measurePaperEventRaiser.Raise();
            });
        }

        [Test]
        public void TestMeasurePaperFromModelEvent()
        {
            // A request raised by the model must take the same path as a click in the view.
            stationButtonEnablerMock.SetEnableStationButtonPushedForMeasurement(false);
            Expect.Call(calibrationCheckerMock.CheckForCalibration()).Return(true);
            viewMock.MeasurePaperEnabled = false;
            viewMock.ShowBusyIndicator = true;
            modelMock.PerformMeasurePaperCommand();

            ReplayAndVerify(() =>
            {
                measurePaperRequestFromModelEventRaiser.Raise();
            });
        }

        [Test]
        public void TestMeasurementCompleted()
        {
            // Completion disables station-button measurement, hides the busy indicator, re-enables
            // the button, closes the dialog and detaches all five handlers.
            stationButtonEnablerMock.SetEnableStationButtonPushedForMeasurement(false);
            viewMock.ShowBusyIndicator = false;
            viewMock.MeasurePaperEnabled = true;
            viewMock.CloseDialog();
            modelMock.MeasurePaperCompletedEvent -= null;
            LastCall.IgnoreArguments();
            modelMock.MeasurePaperErrorEvent -= null;
            LastCall.IgnoreArguments();
            modelMock.MeasureRequestFromModelEvent -= null;
            LastCall.IgnoreArguments();
            viewMock.MeasurePaperEvent -= null;
            LastCall.IgnoreArguments();
            viewMock.CloseDialogEvent -= null;
            LastCall.IgnoreArguments();

            ReplayAndVerify(() =>
            {
                measurePaperCompletedEventRaiser.Raise();
            });
        }

        [Test]
        public void TestMeasurementCompletedDontShowUI()
        {
            // The stored presenter is closed first, then a second presenter built with the extra
            // false argument subscribes again. On completion it only resets the view and
            // re-enables station-button measurement, with no CloseDialog and no unsubscription.
            ExpectCloseDialogEvent();
            ExpectConstructor();

            viewMock.ShowBusyIndicator = false;
            viewMock.MeasurePaperEnabled = true;
            stationButtonEnablerMock.SetEnableStationButtonPushedForMeasurement(true);

            ReplayAndVerify(() =>
                                {
                                    closeDialogEventRaiser.Raise();
                                    new MeasureCapricornPaperInfoPresenter(calibrationCheckerMock, modelMock, stationButtonEnablerMock, viewMock, showerMock, false);
                                    measurePaperCompletedEventRaiser.Raise();
                                });
        }

        [Test]
        public void TestShutdownPresenter()
        {
            // Closing the stored presenter and then shutting down the second one each expect the
            // full unsubscription set once.
            ExpectCloseDialogEvent();
            ExpectConstructor();
            ExpectCloseDialogEvent();
            
            ReplayAndVerify(() =>
                                {
                                    closeDialogEventRaiser.Raise();
                                    MeasureCapricornPaperInfoPresenter presenter = new MeasureCapricornPaperInfoPresenter(calibrationCheckerMock, modelMock, stationButtonEnablerMock, viewMock, showerMock, false);
                                    presenter.ShutdownPresenter();
                                });
        }

        [Test]
        public void TestMeasurementError()
        {
            // The string passed to Raise must reach the popup as its second argument, next to the
            // fixed failure text.
            viewMock.ShowBusyIndicator = false;
            viewMock.MeasurePaperEnabled = true;
            showerMock.PopupErrorMessageBox("Paper measurement failed.", "Not Again!");
            stationButtonEnablerMock.SetEnableStationButtonPushedForMeasurement(true);

            ReplayAndVerify(() =>
            {
                measurePaperErrorEventRaiser.Raise("Not Again!");
            });
        }

        [Test]
        public void TestOnCloseDialogEvent()
        {
            ExpectCloseDialogEvent();

            ReplayAndVerify(() =>
                                {
                                    closeDialogEventRaiser.Raise();
                                });
        }

        /// <summary>
        /// Records what closing a presenter requires: station-button measurement is disabled and
        /// all five subscriptions made in ExpectConstructor are removed.
        /// </summary>
        private void ExpectCloseDialogEvent()
        {
            stationButtonEnablerMock.SetEnableStationButtonPushedForMeasurement(false);
            modelMock.MeasurePaperCompletedEvent -= null;
            LastCall.IgnoreArguments();
            modelMock.MeasurePaperErrorEvent -= null;
            LastCall.IgnoreArguments();
            modelMock.MeasureRequestFromModelEvent -= null;
            LastCall.IgnoreArguments();
            viewMock.MeasurePaperEvent -= null;
            LastCall.IgnoreArguments();
            viewMock.CloseDialogEvent -= null;
            LastCall.IgnoreArguments();
        }
    }
}
