namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// Sends a command to the instrument and returns its reply.
    /// </summary>
    public interface ICapricornIO
    {
        SendResult SendAndReceive(byte[] command);
        SendResult SendAndReceive(byte[] command, int readSize, int timeoutMs);
    }
}
