using AlraLio.Utility;

namespace Handheld
{
	/// <summary>
	/// Keeps the measurement-start listeners of a device that announces when a measurement starts,
	/// as HandheldDeviceHelper keeps its measurement listeners.
	/// </summary>
	public class HandheldDeviceStartHelper
	{
		private GenericEventHandler m_handheldMeasurementStartListeners;

		public virtual bool HandheldMeasurementStartNotificationSupported
		{
			get { return true; }
		}

		public virtual void AddHandheldMeasurementStartListener(GenericEventHandler handler)
		{
			m_handheldMeasurementStartListeners += handler;
		}

		public virtual void RemoveHandheldMeasurementStartListener(GenericEventHandler handler)
		{
			m_handheldMeasurementStartListeners -= handler;
		}

		public virtual void RemoveAllHandheldMeasurementStartListeners()
		{
			m_handheldMeasurementStartListeners = null;
		}

		public virtual void BroadcastHandheldMeasurementStart()
		{
			GenericEventHandlerHelper.FireEvent(m_handheldMeasurementStartListeners);
		}
	}
}
