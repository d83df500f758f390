namespace ATSIICore
{
    /// <summary>
    /// The controller of the job chooser dialog.
    /// </summary>
    public interface IJobChooserController
    {
    }
}
