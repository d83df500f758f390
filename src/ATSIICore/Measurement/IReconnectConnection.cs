namespace ATSIICore.Measurement
{
    public interface IReconnectConnection
    {
        bool IsConnected();
    }
}
