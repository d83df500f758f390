namespace ATSIICore
{
    /// <summary>
    /// What the instrument's station button does when pushed.
    /// </summary>
    public interface ICapricornMeasurementMode
    {
        EStationButtonMode StationButtonMode { get; set; }
    }
}
