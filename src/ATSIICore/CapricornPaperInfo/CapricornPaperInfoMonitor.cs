using ATSIICore.Measurement.Capricorn;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// A spot measurement needs the paper information. When there is none and the instrument is
    /// connected, the user is asked to measure the paper, with the station button in paper mode
    /// meanwhile; the measurement asked for then waits for the next push.
    /// </summary>
    public class CapricornPaperInfoMonitor : IPaperInfoMonitor
    {
        private readonly ICapricornConnectionState m_connectionState;
        private readonly ICapricornPaperInfoContainer m_paperInfoContainer;
        private readonly ICapricornMeasurementMode m_measurementMode;
        private readonly IMeasureCapricornPaperInfoLauncher m_launcher;

        public CapricornPaperInfoMonitor(ICapricornConnectionState connectionState, ICapricornPaperInfoContainer paperInfoContainer,
            ICapricornMeasurementMode measurementMode, IMeasureCapricornPaperInfoLauncher launcher)
        {
            m_connectionState = connectionState;
            m_paperInfoContainer = paperInfoContainer;
            m_measurementMode = measurementMode;
            m_launcher = launcher;
        }

        public bool CheckIfPaperInfoAvailable()
        {
            if (m_paperInfoContainer.IsCapricornPaperInfoAvailable())
            {
                return true;
            }
            if (!m_connectionState.IsConnected())
            {
                return false;
            }
            EStationButtonMode savedMode = m_measurementMode.StationButtonMode;
            m_measurementMode.StationButtonMode = EStationButtonMode.PAPER;
            try
            {
                m_launcher.Launch();
            }
            finally
            {
                m_measurementMode.StationButtonMode = savedMode;
            }
            return false;
        }
    }
}
