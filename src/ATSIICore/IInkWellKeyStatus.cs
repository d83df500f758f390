namespace ATSIICore
{
    /// <summary>
    /// Which ink keys of which ink wells are switched on.
    /// </summary>
    public interface IInkWellKeyStatus
    {
    }
}
