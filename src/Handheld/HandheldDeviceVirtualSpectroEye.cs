/*
 * A SpectroEye variant with no driver, built through the protected base constructor.
 * Measurement-start notifications still go through the start helper, and the driver-dependent
 * members are overridden.
 */
using AlraLio.XdsIII;

namespace Handheld
{
	public class HandheldDeviceVirtualSpectroEye:HandheldDeviceSpectroEye
	{
		private HandheldDeviceVirtualBase m_handheldDeviceVirtualBase;

		public HandheldDeviceVirtualSpectroEye(HandheldDeviceVirtualBase handheldDeviceVirtualBase)
		{
			m_handheldDeviceVirtualBase = handheldDeviceVirtualBase;
		}

        /// <summary>
        /// The inherited version calls the driver, which is null here, so this override does
        /// nothing.
        /// </summary>
        public override void SetMeasureD65FilterRefls(bool bMeasureD65Values)
        {
            
        }
        #region IHandheldDevice Members

		public override string GetPort()
		{
			return HandheldDeviceVirtualBase.VIRTUAL_DEVICE_NAME;
		}

		/// <summary>
		/// The inherited Disconnect would also use the null driver and connection.
		/// </summary>
		public override void Disconnect()
		{
			// Do nothing
		}

		/// <summary>
		/// Used for virtual device only.
		/// </summary>
		/// <param name="reflBytes">Bytes representing a reflectance reading.</param>
		public override void BroadcastBytes(byte[] reflBytes, byte[] polarizedReflBytes, byte[] d65ReflBytes)
		{
			// Stored before broadcasting, because CreateEvent returns the stored event.
			m_handheldDeviceVirtualBase.SetEventFromBroadcastBytes(reflBytes, polarizedReflBytes, d65ReflBytes);
			BroadcastEvents();
		}

		protected override EventHandheld CreateEvent()
		{
			return  m_handheldDeviceVirtualBase.GetEvent();
		}
		#endregion
	}
}
