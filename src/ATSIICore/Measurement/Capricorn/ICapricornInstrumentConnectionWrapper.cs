namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// The Ethernet link to the instrument.
    /// </summary>
    public interface ICapricornInstrumentConnectionWrapper
    {
        SimpleResult CreateConnection(string name, uint port);
        bool Connect();
        bool ReconnectConnection(string name, uint port);
        /// <summary>
        /// Uses the implementation's default reply size and timeout.
        /// </summary>
        SendResult SendAndReceive(byte[] command);
        SendResult SendAndReceive(byte[] command, int readSize, uint timeout);
        bool IsConnected();
        void Disconnect();
        void Dispose();
    }
}
