/*
 * Builds the handheld Capricorn measuring device from the given services and hands it to
 * HandheldDeviceFactory. Enable and disable events from the station button switch a
 * spot-measurement enabler. Outside the press tool, listener changes on a shared helper decide
 * whether a button push may start a measurement. A measurement task is wrapped in a runner with
 * the wait dialog and passed, with the helper, button, calibration checker and paper monitor, to
 * the device. Each call adds another handler to the button's event.
 */
using System.ComponentModel;
using ATSIICore;
using ATSIICore.Calibration;
using ATSIICore.Measurement.Capricorn;
using ATSIICore.SpotMeasurement;
using GenericGUI;
using AlraLio.Utility;

namespace Handheld
{
	public class HandheldCapricornConfigurer
	{
		public static void Configure(
            ICapricornIO capricornIO,
            ICapricornCommandFactory capricornCommandFactory,
            ISynchronizeInvoke synchronizedInvoke,
			IReceiverSpotMeasurementStationButtonPushed stationButton,
			ShowerWaitDialog waitShower,
            bool inPressTool,
            ICalibrationChecker calibrationChecker,
            IDensityStatusContainer densityStatusContainer,
            ICapricornPaperInfoContainer paperInfoContainer,
            IPaperInfoMonitor paperInfoMonitor,
            IInstrumentOpticsType instrumentOpticsType)
		{
			CapricornSpotMeasurementEnabler capricornSpotMeasurementEnabler = 
				new CapricornSpotMeasurementEnabler(capricornIO, capricornCommandFactory);
			GenericEventWithBoolHandler onStationButtonStateChanged = 
				new GenericEventWithBoolHandler(capricornSpotMeasurementEnabler.SetEnabled);
			// From here on, every enable-state change of the button calls SetEnabled with the new
			// state.
			stationButton.EnableStateChanged += onStationButtonStateChanged;

			HandheldDeviceHelper handheldDeviceHelper = new HandheldDeviceHelper();
            if (!inPressTool)
            {
                // In the press tool no listener handler is attached, so this method never changes
                // the button's push-for-measurement setting there.
                handheldDeviceHelper.ListenerChanged += delegate()
                {
                    // Button pushes trigger measurements only while the helper has listeners; when
                    // the last listener goes, false is passed.
                    bool hasListeners = handheldDeviceHelper.HasListeners;
                    stationButton.SetEnableStationButtonPushedForMeasurement(hasListeners);
                };
            }

			// This task uses the same capricornIO and command factory as the enabler above.
			ICapricornSpotMeasurementLongTask capricornSpotMeasurementLongTask = 
                new CapricornSpotMeasurementLongTask(
                capricornIO, 
                capricornCommandFactory, 
                new SimpleResultErrorChecker(), 
                densityStatusContainer,
                paperInfoContainer,
                instrumentOpticsType);
			CapricornSpotMeasurementRunner capricornSpotMeasurementRunner = 
				new CapricornSpotMeasurementRunner(capricornSpotMeasurementLongTask, waitShower);
            HandheldDeviceCapricorn handheldDeviceCapricorn = new HandheldDeviceCapricorn(
                synchronizedInvoke, 
				handheldDeviceHelper, 
				stationButton, 
				capricornSpotMeasurementRunner, 
				calibrationChecker,
                paperInfoMonitor);
			// The built device is kept only by the factory; Configure returns nothing.
			HandheldDeviceFactory.SetHandheldDeviceCapricorn(handheldDeviceCapricorn);
		}
	}
}
