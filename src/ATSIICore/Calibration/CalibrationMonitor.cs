/*
 * Decides before a measurement whether the instrument must be calibrated first, and runs the
 * calibration if the user agrees. CheckForCalibration is the entry point: it asks the reminder
 * timer whether the interval since the last calibration has passed, or whether OnNewJob flagged a
 * new job, then prompts the user. If the user agrees, Calibrate runs inside the wait dialog
 * through the nested long task. Declined prompts are counted, and after more than two the prompt
 * no longer offers to skip. A successful calibration, made here or reported by the calibrator's
 * CalibrationSucceeded event, turns the reminder's snooze off.
 */
using System;
using System.IO;
using System.Reflection;
using ATSIICore.Measurement;
using ATSIICore.Util;
using GenericGUI;
using AlraLio.Localization;
using AlraLio.Utility;
using AlraLio.Utility.Timer;
using System.Drawing;

namespace ATSIICore.Calibration
{
	/// <summary>
	/// Checks to see if an instrument needs to be calibrated and performs a calibration if desired.
	/// </summary>
	public class CalibrationMonitor : ICalibrationChecker
	{
		/// <summary>
		/// Holds the calibration interval and snooze state, built from the interval and snooze
		/// values read from the INI options.
		/// </summary>
		private ActionReminderTimer m_calReminder;
		private readonly ShowerWaitDialog m_shower;
		private readonly ICalibrate m_instrumentCalibrator;
		private bool m_bIsNewJob;
		private readonly bool m_bCalibrateOnNewJob;
		private readonly IReconnectConnection m_ethernetConnection;
		/// <summary>
		/// Counts prompts answered No since the last successful Calibrate; only
		/// ResetCalibrationReminder sets it back to zero.
		/// </summary>
		private int m_numOfSnooze;
		private readonly TestableApplicationOptions _testableApplicationOptions;
		private readonly ILEDController _ledController;
		private readonly ICapricornMeasurementMode _measurementMode;
		private readonly PressToolOptionsFromIniFile _pressToolOptionsFromINIFile;

		public CalibrationMonitor(ICalibrate instrumentCalibrator, IReconnectConnection reconnectConnection, ShowerWaitDialog shower, bool bCalibrateOnNewJob, ILEDController ledController,
			ICapricornMeasurementMode measurementMode, PressToolOptionsFromIniFile pressToolOptionsFromINIFile) : this(instrumentCalibrator, reconnectConnection, shower, bCalibrateOnNewJob, new TestableApplicationOptions(), ledController, measurementMode, pressToolOptionsFromINIFile)
		{
		}

		/// <summary>
		/// Only instrumentCalibrator and shower are null-checked. pressToolOptionsFromINIFile is
		/// used on the last lines, and reconnectConnection is used by every CheckForCalibration
		/// call.
		/// </summary>
		public CalibrationMonitor(ICalibrate instrumentCalibrator, IReconnectConnection reconnectConnection,
			ShowerWaitDialog shower, bool bCalibrateOnNewJob, TestableApplicationOptions testableApplicationOptions,
			ILEDController ledController, ICapricornMeasurementMode measurementMode, PressToolOptionsFromIniFile pressToolOptionsFromINIFile)
		{
			if (instrumentCalibrator == null)
				throw new ArgumentNullException("instrumentCalibrator");
			if (shower == null)
				throw new ArgumentNullException("shower");

			m_bCalibrateOnNewJob = bCalibrateOnNewJob;
			_testableApplicationOptions = testableApplicationOptions;
			_ledController = ledController;
			_measurementMode = measurementMode;
			_pressToolOptionsFromINIFile = pressToolOptionsFromINIFile;
			m_instrumentCalibrator = instrumentCalibrator;
			m_ethernetConnection = reconnectConnection;
			m_shower = shower;

			m_calReminder = new ActionReminderTimer(_pressToolOptionsFromINIFile.GetCalIntervalMinutes(), _pressToolOptionsFromINIFile.GetCalSnooze());
			// Lets a calibration started outside this class also end the snooze; the event handler
			// leaves m_numOfSnooze as it is.
			m_instrumentCalibrator.CalibrationSucceeded += ClearCalibrarionSnooze;
		}

		void ClearCalibrarionSnooze()
		{
			// If we manually calibrated, then turn off the calibration reminder
			m_calReminder.TurnOffSnooze();
		}

		protected CalibrationMonitor()
		{
		}

		/// <summary>
		/// Sets the flag only when the constructor enabled calibrate-on-new-job; the next
		/// CheckForCalibration consumes the flag.
		/// </summary>
		public void OnNewJob()
		{
			if (m_bCalibrateOnNewJob)
			{
				m_bIsNewJob = true;
			}
		}

		/// <summary>
		/// ShowWaitDialog is handed the monitor as the task argument. DoTask casts it back, runs
		/// Calibrate, and keeps the result for CheckForCalibration to read afterwards.
		/// </summary>
		private class CalibrationLongTask : ILongTask
		{
			private bool m_bCalSuccess;

			public void DoTask(object obj)
			{
				var monitor = (CalibrationMonitor)obj;
				m_bCalSuccess = monitor.Calibrate();
			}

			public bool IsCalibrationSuccess()
			{
				return m_bCalSuccess;
			}
		}

		public virtual bool CheckForCalibration()
		{
			var lastCalibratedTime = m_instrumentCalibrator.GetLastCalibratedTime();
			// While disconnected, the check reports that the measurement may proceed and shows no
			// prompt.
			if (!m_ethernetConnection.IsConnected())
			{
				return true;
			}
			if (m_bIsNewJob || m_calReminder.IsItTimeForAction(DateTime.Now, lastCalibratedTime))
			{
				// The flag is cleared before the prompt, so any answer, including Cancel, consumes
				// the new-job request.
				m_bIsNewJob = false;
				ECalibrationAction action = PopUpCalibrationDialog(lastCalibratedTime);
				if (action == ECalibrationAction.CALIBRATE)
				{
					// The finally block restores the saved button mode on every exit, including a
					// failed SetupCalibration and any exception.
					var savedButtonMode = _measurementMode.StationButtonMode;

					try
					{
						_measurementMode.StationButtonMode = EStationButtonMode.CALIBRATE;

						if (!m_instrumentCalibrator.SetupCalibration())
						{
							return false;
						}

						var task = new CalibrationLongTask();
						// Passes this as the task argument that CalibrationLongTask.DoTask casts
						// back to CalibrationMonitor.
						m_shower.ShowWaitDialog(task, this, ResourceBundleATSIICore.GetResourceBundle().GetString("Calibrating"));
						if (task.IsCalibrationSuccess())
						{
							if (_testableApplicationOptions.IsCapricorn)
							{
								Image image = GetCloseCalibrationTileImage();
								m_shower.PopupMessageBoxWithImage(ResourceBundleATSIICore.GetResourceBundle().GetString("Calibration was successfully completed. To protect the calibration plaque, please position the calibration plaque protective cover back in place."), ResourceBundleATSIICore.GetResourceBundle().GetString("Calibration"), image);
							}
							else
							{
								m_shower.PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString("Calibration Success."));
							}
						}
						else
						{
							// The LED shows the error state only while the failure message is
							// open, then returns to the default state.
							_ledController.SetCalibrationErrorState();
							m_shower.PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString("Calibration Failed.  Please verify calibration plaque is clean and try again."));
							_ledController.SetDefaultState();
						}
					}
					finally
					{
						_measurementMode.StationButtonMode = savedButtonMode;
					}

					// Returns false after both success and failure.
					return false;
				}

				// SCAN means the user declined. The snooze starts, the decline is counted, and the
				// measurement may proceed.
				if (action == ECalibrationAction.SCAN)
				{
					StartSnooze();
					return true;
				}

				// Cancel
				return false;
			}
			// Its not time to calibrate, so return that its fine to proceed
			return true;
		}

		/// <summary>
		/// Reads the embedded image; returns null when the resource is absent.
		/// </summary>
		private static Image GetCloseCalibrationTileImage()
		{
			const string imageName = "ATSIICore.TileClosed.png";
			Assembly assembly = Assembly.GetExecutingAssembly();
			Stream imageStream = assembly.GetManifestResourceStream(imageName);
			Image image = null;
			if (imageStream != null)
			{
				image = Image.FromStream(imageStream);
			}
			return image;
		}

		private void StartSnooze()
		{
			m_calReminder.SetSnooze(DateTime.Now);
			m_numOfSnooze++;
		}

		private void ResetCalibrationReminder()
		{
			m_calReminder.TurnOffSnooze();
			m_numOfSnooze = 0;
		}

		private ECalibrationAction PopUpCalibrationDialog(DateTime dtLastCalibratedTime)
		{
			ResourceBundle resourceBundle = ResourceBundleATSIICore.GetResourceBundle();
			// The counter starts at 0 and each No adds one. The first three prompts therefore
			// offer Yes/No, and from the fourth (count 3) only OK or close is offered. OK
			// calibrates and close cancels, so the measurement cannot proceed without calibrating.
			if (m_numOfSnooze > 2)
			{
				if (m_shower.PopupOkCloseMessageBoxWithTitle(String.Format(resourceBundle.GetString("You need to calibrate your instrument to ensure accurate results. The last calibration was done at: {0}. You must calibrate in order to take the next measurement."), dtLastCalibratedTime), resourceBundle.GetString("Calibrate Instrument")))
				{
					return ECalibrationAction.CALIBRATE;
				}
				return ECalibrationAction.CANCEL;
			}

			if (m_shower.PopupYesNoMessageBox(String.Format(resourceBundle.GetString("You need to calibrate your instrument to ensure accurate results. The last calibration was done at: {0}. Do you want to calibrate your instrument now?"), dtLastCalibratedTime), resourceBundle.GetString("Calibrate Instrument")))
			{
				return ECalibrationAction.CALIBRATE;
			}
			return ECalibrationAction.SCAN;
		}

		/// <summary>
		/// Calibrates and if successfull resets the reminder
		/// </summary>
		/// <returns></returns>
		public bool Calibrate()
		{
			// Also reached from CalibrationLongTask.DoTask. On success both the snooze and the
			// decline count are reset.
			if (m_instrumentCalibrator.Calibrate())
			{
				ResetCalibrationReminder();
				return true;
			}
			return false;
		}

		private enum ECalibrationAction
		{
			CALIBRATE, SCAN, CANCEL
		};
	}
}
