using System.Threading;
using AlraLio.Utility;
using AlraLio.XdsIII;

namespace ATSIICore.SpotMeasurement
{
    /// <summary>
    /// The instrument's station button. The instrument reports a push as the event message
    /// STATION_BUTTON_EVENT; a push reaches the listeners only while measuring from the button is
    /// enabled and the button is in spot mode (the paper listener in paper mode), on a pool thread: the
    /// measurement it starts needs the link's reader, which reported the push.
    /// </summary>
    public class CapricornStationButton : IReceiverSpotMeasurementStationButtonPushed, ICapricornMeasurementMode
    {
        /// <summary>
        /// 0xFF, then "SB": no command reply starts with 0xFF.
        /// </summary>
        public static readonly byte[] STATION_BUTTON_EVENT = { 0xFF, (byte)'S', (byte)'B' };

        private GenericEventHandler m_stationButtonListeners;
        private GenericEventHandler m_paperButtonListener;
        private bool m_bEnabled;
        private EStationButtonMode m_eMode = EStationButtonMode.SPOT;

        public event GenericEventWithBoolHandler EnableStateChanged;

        public CapricornStationButton(InstrumentConnection instrument)
        {
            instrument.AddMessageReceivedListener(OnMessageReceived);
        }

        public EStationButtonMode StationButtonMode
        {
            get { return m_eMode; }
            set { m_eMode = value; }
        }

        /// <summary>
        /// Whether measuring from the button is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return m_bEnabled; }
        }

        /// <summary>
        /// What a push in paper mode starts (the open paper measurement dialog's); null for nothing.
        /// </summary>
        public GenericEventHandler PaperButtonListener
        {
            set { m_paperButtonListener = value; }
        }

        public void AddStationButtonListener(GenericEventHandler listener)
        {
            m_stationButtonListeners += listener;
        }

        public void SetEnableStationButtonPushedForMeasurement(bool bEnable)
        {
            m_bEnabled = bEnable;
            GenericEventWithBoolHandlerHelper.FireEvent(EnableStateChanged, bEnable);
        }

        private void OnMessageReceived(MessageReceivedEvent evt)
        {
            byte[] data = ((EventByteData)evt).Data;
            if (data.Length != STATION_BUTTON_EVENT.Length || data[0] != STATION_BUTTON_EVENT[0] || data[1] != STATION_BUTTON_EVENT[1] || data[2] != STATION_BUTTON_EVENT[2])
            {
                return;
            }
            GenericEventHandler listeners = m_eMode == EStationButtonMode.SPOT ? m_stationButtonListeners
                : m_eMode == EStationButtonMode.PAPER ? m_paperButtonListener : null;
            if (m_bEnabled)
            {
                ThreadPool.QueueUserWorkItem(delegate { GenericEventHandlerHelper.FireEvent(listeners); });
            }
        }
    }
}
