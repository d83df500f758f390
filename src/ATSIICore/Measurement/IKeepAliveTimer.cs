namespace ATSIICore.Measurement
{
    /// <summary>
    /// Declares no members, so implementing it only marks the type.
    /// </summary>
    public interface IKeepAliveTimer
    {
    }
}
