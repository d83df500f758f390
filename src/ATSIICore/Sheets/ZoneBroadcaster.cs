using ColorBar;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Replays a stored sheet to listeners: each of its zones in ascending order, then the end of
    /// the measurement with the sheet's index and printed zone range.
    /// </summary>
    public class ZoneBroadcaster
    {
        public delegate void BroadcastZoneDelegate(int iZoneNumber, MeasuredColorBarSegment[] zone);
        public delegate void BroadcastMeasurementCompleteDelegate(int iSheetIndex, int iMinPrintedZone, int iMaxPrintedZone);

        public event BroadcastZoneDelegate eBroadcastZoneDelegate;
        public event BroadcastMeasurementCompleteDelegate eBroadcastMeasurementCompleteDelegate;

        private readonly Sheet m_sheet;
        private readonly int m_iSheetIndex;

        public ZoneBroadcaster(Sheet sheet, int iSheetIndex)
        {
            m_sheet = sheet;
            m_iSheetIndex = iSheetIndex;
        }

        public void Broadcast()
        {
            // The range is read once, and the same bounds are reported at the end.
            int iMinPrintedZone = m_sheet.GetMinPrintedZone();
            int iMaxPrintedZone = m_sheet.GetMaxPrintedZone();
            // Zones in the range with no data are skipped. The end is still reported when no zone
            // was sent, or when the range is empty.
            for (int iZoneNumber = iMinPrintedZone; iZoneNumber <= iMaxPrintedZone; iZoneNumber++)
            {
                MeasuredColorBarSegment[] zone = m_sheet.GetZone(iZoneNumber);
                if (zone != null && eBroadcastZoneDelegate != null)
                {
                    eBroadcastZoneDelegate(iZoneNumber, zone);
                }
            }
            if (eBroadcastMeasurementCompleteDelegate != null)
            {
                eBroadcastMeasurementCompleteDelegate(m_iSheetIndex, iMinPrintedZone, iMaxPrintedZone);
            }
        }
    }
}
