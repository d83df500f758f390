namespace ATSIICore.Sheets
{
    /// <summary>
    /// Holds measured colour bar segments per zone.
    /// </summary>
    public interface IZoneContainer
    {
        void AppendNewZone(int iZoneNumber, ColorBar.MeasuredColorBarSegment[] newZone);
        bool IsReflsAvailable();
        ColorBar.MeasuredColorBarSegment[] GetZone(int iZoneNumber);
        ColorBar.MeasuredColorBarSegment[] GetAllZones();
        bool ZoneExists(int iZoneNumber);
    }
}
