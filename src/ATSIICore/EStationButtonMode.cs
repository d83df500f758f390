namespace ATSIICore
{
    /// <summary>
    /// What a push of the station button starts: a scan, a spot measurement, a paper measurement
    /// or a calibration.
    /// </summary>
    public enum EStationButtonMode
    {
        SCAN,
        SPOT,
        PAPER,
        CALIBRATE
    }
}
