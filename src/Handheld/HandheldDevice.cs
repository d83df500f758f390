using System;
using System.Threading;
using AlraLio.Threading;
using AlraLio.Utility.Logging;
using AlraLio.XdsIII;

namespace Handheld
{
	/// <summary>
	/// The type of handheld device attached.
	/// </summary>
	public class HandheldDevice : HandheldDeviceBase
	{
		/// <summary>
		/// The instrument that's hooked up to the handheld device.
		/// </summary>
		private InstrumentHandheld m_instrument;
		private bool m_bIsDisposed;

		/// <summary>
		/// Used by HandheldDeviceVirtual. It passes no port and no instrument, so m_instrument
		/// stays null and Dispose skips it.
		/// </summary>
		protected HandheldDevice()
			: base(null)
		{
		}

		protected virtual void Dispose(bool disposing)
		{
			// Guards against disposing the instrument twice.
			if (!m_bIsDisposed)
			{
				if (disposing)
				{
					if (m_instrument != null)
					{
						m_instrument.Dispose();
					}
				}
			}

			m_bIsDisposed = true;
		}

		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Constructor for a new handheld device object with a strPort.
		/// </summary>
		/// <param name="handheld">The instrument associated with the handheld device.</param>
		/// <param name="strPort">The port that the device is connected on.</param>
		/// <exception cref="InstrumentConnectionException">Thrown if unable to connect.</exception>
		/// <exception cref="ArgumentNullException">Thrown if any of the arguments are null.</exception>
		public HandheldDevice(InstrumentHandheld handheld, string strPort)
			: base(strPort)
		{
			// On any failure the error is logged, the instrument is disposed and the exception is
			// rethrown. The instrument may already be connected at that point.
			try
			{
				m_bIsDisposed = false;
				if (handheld == null)
				{
					throw new ArgumentNullException("handheld");
				}

				if (strPort == null)
				{
					throw new ArgumentNullException("strPort");
				}

				m_instrument = handheld;
				// An instrument that is already connected is reused without reconnecting.
				if (!handheld.IsConnected)
				{
					m_instrument.ConnectAndInit(GetPort());
				}
					

				m_instrument.AddMessageReceivedListener(MessageReceived);
				// The device starts with no handheld listeners. The manager adds its stored ones
				// after construction.
				RemoveAllListeners();
			}
			catch (Exception ex)
			{
				if (ex is InstrumentCommandException)
				{
					ATSIIScanLogger.LogException(ex.Message + ": Error code: " + ((InstrumentCommandException)ex).ErrorCode, ex);
				}
				else
				{
					ATSIIScanLogger.LogException(ex);
				}
				Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Instantiate and return a new handheld measurement event.
		/// </summary>
		/// <returns>The new handheld data event.</returns>
		protected override EventHandheld CreateEvent()
		{
			// Only plain reflectance is read, so density stays at -1.
			double[] reflectanceArray = m_instrument.GetReflectanceData();
			HandheldData handheldData = new HandheldData(reflectanceArray);
			EventHandheld handheldEvent = new EventHandheld(handheldData);
			return handheldEvent;
		}

		/// <summary>
		/// A message handler for New Message Events
		/// uses threading to send the broadcast event for a new event
		/// </summary>
		/// <param name="evt">The new event</param>
		private void MessageReceived(MessageReceivedEvent evt)
		{
			// determine if the event came from one of our methods
			if (m_instrument.IsHandheldMessage(evt))
			{
				// Broadcasting on a new thread lets the message callback return at once. Listeners
				// therefore run off the instrument's message thread.
				ThreadUtility.CreateAndStartThread(BroadcastEvents, "Broadcast Message Received Thread");
			}
		}


        public override bool CalibrationSupported
        {
            get { return true; }
        }

        public override void Calibrate()
        {
            m_instrument.Calibrate();
        }



        public override void Disconnect()
        {
            m_instrument.Disconnect();
        }
    }
}
