/*
 * Virtual handheld with no instrument. BroadcastBytes stores a parsed event in the
 * HandheldDeviceVirtualBase and then calls BroadcastEvents, whose CreateEvent returns that stored
 * event. It is built through HandheldDevice's protected constructor, so no instrument is attached,
 * and Dispose, Calibrate and Disconnect do nothing.
 */
using AlraLio.Utility.Logging;
using AlraLio.XdsIII;

namespace Handheld
{
	/// <summary>
	/// The Virtual Handheld Device
	/// </summary>
	public class HandheldDeviceVirtual : HandheldDevice
	{
		private HandheldDeviceVirtualBase m_handheldDeviceVirtualBase;

		public HandheldDeviceVirtual(HandheldDeviceVirtualBase handheldDeviceVirtualBase)
		{
            m_handheldDeviceVirtualBase = handheldDeviceVirtualBase;
		}

		protected override void Dispose(bool disposing)
		{
			// do nothing
		}

		public override string GetPort()
		{
			return HandheldDeviceVirtualBase.VIRTUAL_DEVICE_NAME;
		}

		public override void Calibrate()
		{
			// Do nothing for virtual
		}

		public override void Disconnect()
		{
		}

		/// <summary>
		/// Used for virtual device only.
		/// </summary>
		/// <param name="reflBytes"></param>
		public override void BroadcastBytes(byte[] reflBytes, byte[] polarizedReflBytes, byte[] d65ReflBytes)
		{
            // The event must be stored first, because BroadcastEvents reads it back through
            // CreateEvent.
            m_handheldDeviceVirtualBase.SetEventFromBroadcastBytes(reflBytes, polarizedReflBytes, d65ReflBytes);
			BroadcastEvents();
		}

		protected override EventHandheld CreateEvent()
		{
            return m_handheldDeviceVirtualBase.GetEvent();
		}
	}
}
