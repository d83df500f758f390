namespace ATSII.ContinuousMeasurement
{
    /// <summary>
    /// Whether continuous measurement is on (perfecting sheets measured front and back in a row).
    /// </summary>
    public interface ICMModeState
    {
        bool CMModeEnabled { get; }
    }
}
