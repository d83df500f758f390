/*
 * Holds the last virtual event, parsed from raw reply bytes with
 * InstrumentHandheld5XX.ParseCommandResponse. Both virtual devices set it and then read it back
 * for their broadcasts.
 */
using AlraLio.Utility.Logging;
using AlraLio.XdsIII;

namespace Handheld
{
    public class HandheldDeviceVirtualBase
    {
		/// <summary>
		/// The factory compares this with the upper-cased port, so "virtual" also selects a virtual
		/// device.
		/// </summary>
		public static readonly string VIRTUAL_DEVICE_NAME = "VIRTUAL";

        private EventHandheld m_event;

        /// <summary>
        /// creates a virtual handheld object
        /// </summary>
        public HandheldDeviceVirtualBase()
        {
            
        }

        public void SetEventFromBroadcastBytes(byte[] reflBytes, byte[] polarizedReflBytes, byte[] d65ReflBytes)
        {
            double[] handheldData = InstrumentHandheld5XX.ParseCommandResponse(reflBytes);
            // A null polarized or D65 byte array stays null, while reflBytes is always parsed.
            double[] polarizedHandheldData = polarizedReflBytes == null ? null : InstrumentHandheld5XX.ParseCommandResponse(polarizedReflBytes);
            double[] d65HandheldData = d65ReflBytes == null ? null : InstrumentHandheld5XX.ParseCommandResponse(d65ReflBytes);
            m_event = new EventHandheld(new HandheldData(handheldData, polarizedHandheldData, d65HandheldData));
        }

        public EventHandheld GetEvent()
        {
            // Null until SetEventFromBroadcastBytes runs; a broadcast before then passes null to
            // the listeners.
            return m_event;
        }
   }
}
