namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// Called on the paper model's own measuring thread, not the dialog's.
    /// </summary>
    public interface ICapricornPaperMeasurer
    {
        TCapricornPaperMeasurement MeasureCapricornPaper();
    }
}
