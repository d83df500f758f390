using AlraLio.Utility;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// Measures the paper for the paper measurement dialog.
    /// </summary>
    public interface IMeasureCapricornPaperInfoModel
    {
        event GenericEventHandler MeasurePaperCompletedEvent;
        event PaperMeasurementErrorHandler MeasurePaperErrorEvent;
        event GenericEventHandler MeasureRequestFromModelEvent;
        void PerformMeasurePaperCommand();
    }
}
