/*
 * Switches the instrument's spot measurement mode on or off by picking one of two byte commands
 * from the command factory and sending it through the IO object; the reply from SendAndReceive is
 * ignored.
 */
using ATSIICore.Measurement.Capricorn;

namespace ATSIICore.SpotMeasurement
{
    public class CapricornSpotMeasurementEnabler
    {
        private readonly ICapricornIO capricornIO;
        private readonly ICapricornCommandFactory commandFactory;

        public CapricornSpotMeasurementEnabler(ICapricornIO capricornIO, ICapricornCommandFactory commandFactory)
        {
            this.capricornIO = capricornIO;
            this.commandFactory = commandFactory;
        }

        public void SetEnabled(bool bEnabled)
        {
            byte[] command;
            if (bEnabled)
            {
                command = commandFactory.EnableSpotMeasurement;
            }
            else
            {
                command = commandFactory.DisableSpotMeasurement;
            }

            capricornIO.SendAndReceive(command);
        }
    }
}
