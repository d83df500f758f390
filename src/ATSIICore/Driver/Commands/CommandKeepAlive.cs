namespace ATSIICore.Driver.Commands
{
    /// <summary>
    /// The ping the keep-alive timer sends; the instrument only acknowledges it.
    /// </summary>
    public class CommandKeepAlive : CapricornCommand
    {
        public CommandKeepAlive() : base(KEEP_ALIVE)
        {
        }
    }
}
