/*
 * Base class for the handheld devices: it keeps the port string and its own HandheldDeviceHelper,
 * which holds the listeners. Subclasses supply CreateEvent and call BroadcastEvents when a
 * measurement arrives; that builds the event and passes it to every listener through the helper.
 * The measurement-start and calibration members default to unsupported: the flag properties return
 * false and the matching methods throw NotImplementedException. Subclasses override a flag
 * together with its methods, and callers check the flag first.
 */
using System;
using AlraLio.Utility;
using AlraLio.Utility.Logging;

namespace Handheld
{
	/// <summary>
	/// Base class for IHandheldDevice implementations
	/// </summary>
	public abstract class HandheldDeviceBase:IHandheldDevice, IDisposable
	{
		#region IHandheldDevice Members
		private string m_strPort;
		private HandheldDeviceHelper m_helper;

		protected HandheldDeviceBase(string strPort)
		{
			m_strPort = strPort;
			// Each device gets its own helper, so listeners do not carry over to a replacement
			// device; HandheldDeviceManager re-adds its stored listeners to each new device.
			m_helper = new HandheldDeviceHelper();
		}

		#region Common Logic in lower class Handheld Device
		public virtual string GetPort()
		{
			return m_strPort;
		}

        /// <summary>
        /// Empty defaults: devices without D65 filtering or byte injection ignore these calls
        /// instead of throwing.
        /// </summary>
        public virtual void SetMeasureD65FilterRefls(bool bMeasureD65Values)
        {
        }

		public virtual void BroadcastBytes(byte[] reflBytes, byte[] polarizedReflBytes, byte[] d65ReflBytes)
		{
		}

		public virtual void AddHandheldListener(HandheldDelegate del)
		{
			m_helper.AddHandheldListener(del);
		}

		public virtual void RemoveHandheldListener(HandheldDelegate del)
		{
			m_helper.RemoveHandheldListener(del);
		}

		public virtual void RemoveAllListeners()
		{
			m_helper.RemoveAllListeners();
		}

		/// <summary>
		/// Broad cast the handheld event
		/// childs need to override this and call this from there
		/// </summary>
		protected void BroadcastEvents()
		{
			// Errors from CreateEvent (reading the instrument or driver) or from the broadcast are
			// logged and swallowed. This runs from driver callbacks and from the thread started in
			// HandheldDevice.MessageReceived, so these errors are logged here instead of reaching
			// those callers.
			try
			{
				EventHandheld evt = CreateEvent();
				m_helper.BroadcastEvents(evt);
			}
			catch (Exception ex)
			{
				ATSIIScanLogger.LogException(ex);
			}
		}

		#endregion


        public abstract void Disconnect();

        public abstract void Dispose();

		protected abstract EventHandheld CreateEvent();

		public virtual bool HandheldMeasurementStartNotificationSupported
		{
			get { return false; }
		}

		/// <summary>
		/// HandheldDeviceManager calls these on a device only after
		/// HandheldMeasurementStartNotificationSupported is true, so the defaults are reached only
		/// by a direct call.
		/// </summary>
		public virtual void AddHandheldMeasurementStartListener(GenericEventHandler handler)
		{
			throw new NotImplementedException("Use IsHandheldMeasurementStartNotificationSupported " + 
												"to check before calling.");
		}

		public virtual void RemoveHandheldMeasurementStartListener(GenericEventHandler handler)
		{
			throw new NotImplementedException("Use IsHandheldMeasurementStartNotificationSupported " + 
												"to check before calling.");
		}

		public virtual void RemoveAllHandheldMeasurementStartListeners()
		{
			throw new NotImplementedException("Use IsHandheldMeasurementStartNotificationSupported " + 
												"to check before calling.");
		}

		public virtual void BroadcastHandheldMeasurementStart()
		{
			throw new NotImplementedException("Use IsHandheldMeasurementStartNotificationSupported " +
												"to check before calling.");
		}

        public virtual bool CalibrationSupported
        {
            get { return false; }
        }

        public virtual void Calibrate()
        {
            throw new NotImplementedException("Use CalibrationSupported to check before calling."); 
        }

		#endregion
	}
}
