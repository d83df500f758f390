using System;

namespace ATSIICore.Driver.Commands
{
    /// <summary>
    /// Builds the calibration commands.
    /// </summary>
    public interface ICommandEncoderFactory
    {
        ICommandEncoder CalibrateCommand(DateTime now);
        ICommandEncoder LastCalibrateCommand();
    }
}
