namespace ATSIICore.Driver.Commands
{
    /// <summary>
    /// One instrument command, as the bytes sent on the link.
    /// </summary>
    public interface ICommandEncoder
    {
        byte[] GetCommandStream();
    }
}
