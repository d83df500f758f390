using System;

namespace ATSIICore.Driver.Commands
{
    /// <summary>
    /// The calibration commands. The calibration time goes with the command as a little-endian
    /// tick count, and the instrument gives it back the same way when asked for the last one.
    /// </summary>
    public class CommandEncoderFactory : ICommandEncoderFactory
    {
        public ICommandEncoder CalibrateCommand(DateTime now)
        {
            return new CapricornCommand(CapricornCommand.CALIBRATE, BitConverter.GetBytes(now.Ticks));
        }

        public ICommandEncoder LastCalibrateCommand()
        {
            return new CapricornCommand(CapricornCommand.LAST_CALIBRATION);
        }
    }
}
