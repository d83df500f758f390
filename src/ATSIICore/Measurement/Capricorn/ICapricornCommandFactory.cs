using AlraLio.ColorEnumerations;

namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// Builds the instrument's commands.
    /// </summary>
    public interface ICapricornCommandFactory
    {
        /// <summary>
        /// Each member returns a complete command ready to send, and the three properties do too.
        /// </summary>
        byte[] Configure();
        byte[] GetOEMTypeCommand();
        byte[] GetOpticsTypeCommand();
        byte[] GetInstrumentTypeCommand();
        byte[] CreateGenericCommandBytes(string command);
        byte[] GetTrackLength();
        byte[] SetTrackLength();
        byte[] DisableInstrumentEvents();
        byte[] EnableSpotMeasurement { get; }
        byte[] DisableSpotMeasurement { get; }
        byte[] MeasurePaper { get; }
        byte[] SpotMeasurement(EDensityStatus densityStatus, CapricornPaperInfo.TCapricornPaperInfo paperInfo);
    }
}
