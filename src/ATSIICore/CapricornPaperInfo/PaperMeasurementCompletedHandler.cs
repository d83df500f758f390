namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// Gets the whole measurement, not only the paper information the container keeps.
    /// </summary>
    public delegate void PaperMeasurementCompletedHandler(TCapricornPaperMeasurement measurement);
}
