namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// The message is shown to the user as the error box's detail.
    /// </summary>
    public delegate void PaperMeasurementErrorHandler(string message);
}
