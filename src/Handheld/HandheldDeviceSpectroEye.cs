/*
 * Drives a SpectroEye through its driver. The constructor connects on the port, fetches and
 * initializes the driver, attaches error, user-measurement and all-measurements handlers, and then
 * starts listening. A user measurement triggers the measurement-start broadcast through
 * HandheldDeviceStartHelper. When all measurements are received, BroadcastEvents calls
 * CreateEvent, which reads the no-filter and polarized reflectances, plus the D65 ones when the
 * driver has them, and the helper then passes the event to listeners. Driver errors are only
 * logged. The protected constructor leaves the driver and connection null for the virtual
 * subclass.
 */
using System;
using AlraLio.Utility;
using AlraLio.Utility.Logging;

namespace Handheld
{
	public class HandheldDeviceSpectroEye : HandheldDeviceBase
	{
		private readonly HandheldDeviceStartHelper m_handheldStartHelper;
		private SpectroEyeDriverConnectionManager m_spectroEyeConnectionDriver;
		private SpectroEyeDriver m_spectroEyeDriver;
		private bool m_bIsDisposed;

		public HandheldDeviceSpectroEye(HandheldDeviceStartHelper handheldStartHelper,SpectroEyeDriverConnectionManager spectroEyeConnectionDriver, string strPort) : base(strPort)
		{
			m_handheldStartHelper = handheldStartHelper;
			m_spectroEyeConnectionDriver = spectroEyeConnectionDriver;

			m_spectroEyeConnectionDriver.Connect(base.GetPort());

			// The driver is obtained only after Connect, from the connection manager.
			m_spectroEyeDriver = m_spectroEyeConnectionDriver.GetSpectroEyeDriver();
			m_spectroEyeDriver.Initialize();
			m_spectroEyeDriver.AddErrorEventReceivedHandler(OnErrorEvent);
			m_spectroEyeDriver.AddUserMeasurementReceivedHandler(OnUserMeasurementReceivedEvent);
			m_spectroEyeDriver.AddAllMeasurementsReceivedHandler(OnAllMeasurementsReceivedEvent);
			// All handlers are attached before StartListening, so they are in place when listening
			// begins.
			m_spectroEyeDriver.StartListening();
		}

		/// <summary>
		/// Leaves the driver and connection null. Used by HandheldDeviceVirtualSpectroEye, which
		/// overrides the driver-dependent members and announces measurement starts as this does.
		/// </summary>
		protected HandheldDeviceSpectroEye()
			: base(null)
		{
			m_handheldStartHelper = new HandheldDeviceStartHelper();
		}

		public override void SetMeasureD65FilterRefls(bool bMeasureD65Values)
		{
			// CreateEvent adds D65 data only when the driver's HasD65FilterRefls reports it,
			// whatever this setting was.
			m_spectroEyeDriver.SetGetD65FilterRefls(bMeasureD65Values);
		}

		private static void OnErrorEvent(Exception ex)
		{
			ATSIIScanLogger.LogException(ex);
		}

		private void OnUserMeasurementReceivedEvent()
		{
			// The driver reports that the user took a measurement; this goes to the start
			// listeners before the reflectance event is sent.
			BroadcastHandheldMeasurementStart();
		}

		private void OnAllMeasurementsReceivedEvent()
		{
			BroadcastEvents();
		}

		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The flag makes repeat calls do nothing; it is set whether or not disposing is true.
			if (!m_bIsDisposed)
			{
				if (disposing)
				{
					// With the protected constructor the connection is null, so the virtual
					// subclass disposes without touching the null driver. Listening stops before
					// the connection is disposed.
					if (m_spectroEyeConnectionDriver != null)
					{
						m_spectroEyeDriver.StopListening();
						m_spectroEyeConnectionDriver.Dispose();
					}
				}
			}

			m_bIsDisposed = true;
		}

		public override void Disconnect()
		{
			// Same order as Dispose: stop listening, then disconnect.
			m_spectroEyeDriver.StopListening();
			m_spectroEyeConnectionDriver.Disconnect();
		}

		public override bool HandheldMeasurementStartNotificationSupported
		{
			get 
			{
				// HandheldDeviceManager reads this to decide whether to re-add its stored start
				// listeners to a new device.
				return m_handheldStartHelper.HandheldMeasurementStartNotificationSupported;
			}
		}

		public override void AddHandheldMeasurementStartListener(GenericEventHandler handler)
		{
			m_handheldStartHelper.AddHandheldMeasurementStartListener(handler);
		}

		public override void RemoveHandheldMeasurementStartListener(GenericEventHandler handler)
		{
			m_handheldStartHelper.RemoveHandheldMeasurementStartListener(handler);
		}

		public override void RemoveAllHandheldMeasurementStartListeners()
		{
			m_handheldStartHelper.RemoveAllHandheldMeasurementStartListeners();
		}

		public override void BroadcastHandheldMeasurementStart()
		{
			m_handheldStartHelper.BroadcastHandheldMeasurementStart();
		}

		protected override EventHandheld CreateEvent()
		{
			double[] handheldData = m_spectroEyeDriver.GetNoFilterRefls();
			double[] polarizedHandheldData = m_spectroEyeDriver.GetPolarizedFilterRefls();
			
			// With D65 data the three-array constructor is used. Otherwise the two-array one is
			// used, which leaves D65 null and density at its -1 placeholders.
			if (m_spectroEyeDriver.HasD65FilterRefls())
			{
				double[] d65HandheldData = m_spectroEyeDriver.GetD65FilterRefls();
				return new EventHandheld(new HandheldData(handheldData, polarizedHandheldData, d65HandheldData));
			}
			else
			{
				return  new EventHandheld(new HandheldData(handheldData, polarizedHandheldData));
			}
		}
	}
}
