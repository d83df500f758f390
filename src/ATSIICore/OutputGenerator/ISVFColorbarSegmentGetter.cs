using ATSIICore.Sheets;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Gives the measured segments of a sheet that a value file writes, one per colour bar index.
    /// </summary>
    public interface ISVFColorbarSegmentGetter
    {
        ColorBar.MeasuredColorBarSegment[] GetMeasuredColorBarSegment(Sheet sheet);
    }
}
