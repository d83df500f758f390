using AlraLio.ColorEnumerations;
using AlraLio.Utility;
using ATSIICore.Driver.Commands;
using ATSIICore.SpotMeasurement;

namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// The instrument's commands (CapricornCommand gives their form). A spot measurement carries
    /// the density status and the paper information as a TMeasurementInfo.
    /// </summary>
    public class CapricornCommandFactory : ICapricornCommandFactory
    {
        /// <summary>
        /// For commands that carry no payload.
        /// </summary>
        private static byte[] Command(string strCode)
        {
            return new CapricornCommand(strCode).GetCommandStream();
        }

        public byte[] Configure()
        {
            return Command(CapricornCommand.CONFIGURE);
        }

        public byte[] GetOEMTypeCommand()
        {
            return Command(CapricornCommand.OEM_TYPE);
        }

        public byte[] GetOpticsTypeCommand()
        {
            return Command(CapricornCommand.OPTICS_TYPE);
        }

        public byte[] GetInstrumentTypeCommand()
        {
            return Command(CapricornCommand.INSTRUMENT_TYPE);
        }

        /// <summary>
        /// For commands the factory has no method of its own for, such as the "ST" status query
        /// sent while checking the instrument.
        /// </summary>
        public byte[] CreateGenericCommandBytes(string command)
        {
            return Command(command);
        }

        public byte[] GetTrackLength()
        {
            return Command(CapricornCommand.GET_TRACK_LENGTH);
        }

        /// <summary>
        /// Has the instrument apply its track length again (after a reconnect).
        /// </summary>
        public byte[] SetTrackLength()
        {
            return Command(CapricornCommand.SET_TRACK_LENGTH);
        }

        public byte[] DisableInstrumentEvents()
        {
            return Command(CapricornCommand.DISABLE_EVENTS);
        }

        /// <summary>
        /// Each get builds a new array, so a caller may change the bytes it got without affecting
        /// the next command.
        /// </summary>
        public byte[] EnableSpotMeasurement
        {
            get { return Command(CapricornCommand.ENABLE_SPOT); }
        }

        public byte[] DisableSpotMeasurement
        {
            get { return Command(CapricornCommand.DISABLE_SPOT); }
        }

        public byte[] MeasurePaper
        {
            get { return Command(CapricornCommand.MEASURE_PAPER); }
        }

        public byte[] SpotMeasurement(EDensityStatus densityStatus, CapricornPaperInfo.TCapricornPaperInfo paperInfo)
        {
            // The payload is TMeasurementInfo serialised as raw bytes, so changing that struct's
            // fields changes the bytes the instrument receives.
            return new CapricornCommand(CapricornCommand.SPOT_MEASUREMENT,
                Marshal.RawSerializeEx(new TMeasurementInfo(densityStatus, paperInfo))).GetCommandStream();
        }
    }
}
