namespace ATSIICore.Measurement.Capricorn
{
    public interface ICapricornConnectionState
    {
        /// <summary>
        /// The one member both the connection creator and the wrapper offer for the link state.
        /// </summary>
        bool IsConnected();
    }
}
