/*
 * Takes spot measurements when a station button is pressed, rather than when a connected handheld
 * reports a reading. A press does work only if a listener is registered. The work is marshalled to
 * the ISynchronizeInvoke target's thread, which checks calibration and paper info, runs the spot
 * measurement runner, and broadcasts any non-null event through the injected helper. It implements
 * IHandheldDevice directly. Port, D65, disconnect and dispose do nothing, and calibration and
 * measurement-start notifications are reported unsupported. Because Disconnect and Dispose are
 * empty, the manager's RemoveDevice can call them on the single instance that the factory hands
 * back on every configure.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.Calibration;
using ATSIICore.SpotMeasurement;
using AlraLio.Utility;
using AlraLio.Utility.Logging;

namespace Handheld
{
	/// <summary>
	/// Runs spot measurements for Capricorn
	/// </summary>
	public class HandheldDeviceCapricorn : IHandheldDevice, IDisposable
	{
		private readonly ISynchronizeInvoke m_synchronizedInvoke;
		/// <summary>
		/// Supplied by the caller rather than created here, so the listener list belongs to whoever
		/// shares this helper.
		/// </summary>
		private readonly HandheldDeviceHelper m_deviceHelper;
		private readonly CapricornSpotMeasurementRunner m_spotMeasurementRunner;
		private readonly ICalibrationChecker calibrationChecker;
		private readonly IPaperInfoMonitor capricornPaperInfoMonitor;

		public HandheldDeviceCapricorn(
			ISynchronizeInvoke synchronizedInvoke,
			HandheldDeviceHelper helper,
			ISimpleStationButtonPushedEnabler stationButton,
			CapricornSpotMeasurementRunner spotMeasurementRunner,
			ICalibrationChecker calibrationChecker,
			IPaperInfoMonitor capricornPaperInfoMonitor)
		{
			m_synchronizedInvoke = synchronizedInvoke;
			m_deviceHelper = helper;
			// The button handler is attached at construction, so presses are handled from then on.
			stationButton.AddStationButtonListener(OnStationButtonPressed);
			m_spotMeasurementRunner = spotMeasurementRunner;
			this.calibrationChecker = calibrationChecker;
			this.capricornPaperInfoMonitor = capricornPaperInfoMonitor;
		}

		private void OnStationButtonPressed()
		{
			// With no listeners a press is ignored, so no measurement is taken without a receiver.
			if (m_deviceHelper.HasListeners)
			{
				// ISynchronizeInvoke runs the delegate on the thread that owns the target, so the
				// measurement runs there and not on the button callback's thread.
				SynchronizedInvokeHelper.ExecuteOnCreateThread(m_synchronizedInvoke, (MethodInvoker)(() =>
				{
					DoSpotMeasurement();
				}));
			}
		}

		private void DoSpotMeasurement()
		{
			// Short-circuit: paper info is checked only after the calibration check passes; if
			// either fails, nothing is measured or broadcast.
			if (calibrationChecker.CheckForCalibration()
				&& capricornPaperInfoMonitor.CheckIfPaperInfoAvailable())
			{
				EventHandheld handheldEvent = m_spotMeasurementRunner.Run();
				// A null result from the runner means no event, and nothing is broadcast.
				if (handheldEvent != null)
				{
					m_deviceHelper.BroadcastEvents(handheldEvent);
				}
			}
		}

        public string GetPort()
        {
            // The manager stores this as the last port. StoreLastConnectedPort accepts an empty
            // string, but it would reject null.
            return "";
        }

        public void SetMeasureD65FilterRefls(bool bMeasureD65Values)
        {
            // Not supported
        }

		public void Disconnect()
		{
		}

		public void AddHandheldListener(HandheldDelegate del)
		{
			m_deviceHelper.AddHandheldListener(del);
		}

		public void RemoveHandheldListener(HandheldDelegate del)
		{
			m_deviceHelper.RemoveHandheldListener(del);
		}

		public void RemoveAllListeners()
		{
			m_deviceHelper.RemoveAllListeners();
		}

		/// <summary>
		/// Used for virtual device only.  Not supported in this case.
		/// </summary>
		/// <param name="reflBytes"></param>
		public void BroadcastBytes(byte[] reflBytes, byte[] polarizedReflBytes, byte[] d65ReflBytes)
		{
			// HandheldDeviceManager.BroadcastBytes forwards to whatever device it holds, so this
			// throws if it is called while this device is active.
			throw new NotImplementedException();
		}

        public bool CalibrationSupported
        {
            get { return false; }
        }

        public void Calibrate()
        {
            throw new NotImplementedException("Cannot calibrate through the handheld. Should not get here.");
        }

		public bool HandheldMeasurementStartNotificationSupported
		{
			// Because this is false, ConfigureDevice skips AddAllStoredMeasurementStartListeners,
			// and the throwing members below are not reached from that path.
			get { return false; }
		}

		public void AddHandheldMeasurementStartListener(GenericEventHandler handler)
		{
			throw new NotImplementedException("Should not get called");
		}

		public void RemoveHandheldMeasurementStartListener(GenericEventHandler handler)
		{
			throw new NotImplementedException("Should not get called");
		}

		public void RemoveAllHandheldMeasurementStartListeners()
		{
			throw new NotImplementedException("Should not get called");
		}

		public void BroadcastHandheldMeasurementStart()
		{
			throw new NotImplementedException("Should not get called");
		}

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
	}
}
