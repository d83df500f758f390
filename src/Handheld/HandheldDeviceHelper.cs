using System;
using AlraLio.Utility;
using AlraLio.Utility.Logging;

namespace Handheld
{
	/// <summary>
	/// Keeps the handheld listeners for IHandheldDevice implementations and broadcasts events to them.
	/// </summary>
	public class HandheldDeviceHelper
	{
		/// <summary>
		/// Fired after every add, remove and clear, even when a removal changed nothing.
		/// </summary>
		public event GenericEventHandler ListenerChanged;

		/// <summary>
		/// The delegate that points at all the handheld listeners
		/// </summary>
		private HandheldDelegate m_handheldListeners;

		public virtual bool HasListeners
		{
			get 
			{
				return m_handheldListeners != null;
			}
		}

		public virtual void AddHandheldListener(HandheldDelegate del)
		{
			if (del == null)
			{
				throw new ArgumentNullException("del");
			}

			// Delegates are multicast, so adding the same delegate twice makes it run twice, and
			// each removal drops one occurrence.
			m_handheldListeners += del;
			GenericEventHandlerHelper.FireEvent(ListenerChanged);
		}

		public virtual void RemoveHandheldListener(HandheldDelegate del)
		{
			if (del == null)
			{
				throw new ArgumentNullException("del");
			}

			m_handheldListeners -= del;
			GenericEventHandlerHelper.FireEvent(ListenerChanged);
		}

		public virtual void RemoveAllListeners()
		{
			m_handheldListeners = null;
			GenericEventHandlerHelper.FireEvent(ListenerChanged);
		}

		/// <summary>
		/// broad cast the event to all listeners added
		/// </summary>
		/// <param name="handheldEvent">the event to broad cast.</param>
		public virtual void BroadcastEvents(EventHandheld handheldEvent)
		{
			// No exception ever leaves this method. Everything is logged.
			try
			{
				if (m_handheldListeners != null)
				{
					try
					{
						// Each listener is invoked on its own, so an exception or a false return
						// from one does not stop the rest. A false return only logs a warning.
						Delegate[] invokeList = m_handheldListeners.GetInvocationList();
						foreach (HandheldDelegate del in invokeList)
						{
							try
							{
								// should call any function that return a non-failure	code 
								bool bRetVal = del(handheldEvent);
								if (bRetVal == false)
								{
									ATSIIScanLogger.LogWarning(string.Format(
										"Handheld delegate at method [{0}] failed", del.Method.Name));
								}
							}
							catch (Exception ex)
							{
								ATSIIScanLogger.LogException(ex);
							}
						}
					}
					catch (InstrumentConnectionException e)
					{
						ATSIIScanLogger.LogException(e);
					}
					catch (InstrumentCommandException e)
					{
						ATSIIScanLogger.LogException(e);
					}
				}
			}
			catch (Exception ex)
			{
				ATSIIScanLogger.LogException(ex);
			}
		}
	}
}
