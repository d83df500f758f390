namespace ATSIICore.UI
{
    /// <summary>
    /// Raised by the job chooser with the name of the job chosen.
    /// </summary>
    public delegate void JobSelectedDelegate(string jobName);
}
