using ATSIICore.Sheets;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// The segments of all the sheet's zones, gathered per colour bar index.
    /// </summary>
    public class SVFColorbarSegmentGetter : ISVFColorbarSegmentGetter
    {
        public ColorBar.MeasuredColorBarSegment[] GetMeasuredColorBarSegment(Sheet sheet)
        {
            return sheet.GetAllZones();
        }
    }
}
