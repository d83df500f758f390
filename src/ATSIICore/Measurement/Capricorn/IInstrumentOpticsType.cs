namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// Tells the optics of the connected instrument.
    /// </summary>
    public interface IInstrumentOpticsType
    {
        EOpticsType InstrumentOpticsType { get; }
    }
}
