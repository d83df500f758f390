namespace ATSIICore.Errors
{
    /// <summary>
    /// Turns the showing of instrument errors on or off, and forgets those seen.
    /// </summary>
    public interface IErrorBroadcaster
    {
        void BroadcastErrors(bool bBroadcast);
        void ClearErrors();
    }
}
