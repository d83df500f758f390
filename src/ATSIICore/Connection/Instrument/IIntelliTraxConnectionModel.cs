using ATSIICore.Measurement;

namespace ATSIICore.Connection.Instrument
{
    /// <summary>
    /// The scanning instrument the connection dialog connects and calibrates.
    /// </summary>
    public interface IIntelliTraxConnectionModel
    {
        bool IsConnected();
        void Connect();
        void Disconnect();
        ICalibrate Calibrator { get; }
    }
}
