using System;
using AlraLio.Utility;
using AlraLio.Utility.Logging;
using ATSIICore.Measurement.Capricorn;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// Has the instrument measure the paper under its head and reads the measurement from the
    /// reply.
    /// </summary>
    public class CapricornPaperMeasurer : ICapricornPaperMeasurer
    {
        /// <summary>
        /// Minimum reply length in bytes; a shorter reply is rejected before it is read into the
        /// measurement struct.
        /// </summary>
        private const int PAPER_MEASUREMENT_SIZE = 1272;
        private const int PAPER_MEASUREMENT_TIMEOUT = 20000;

        private readonly ICapricornCommandFactory m_commandFactory;
        private readonly ICapricornIO m_capricornIO;
        private readonly IErrorChecker m_errorChecker;

        public CapricornPaperMeasurer(ICapricornCommandFactory commandFactory, ICapricornIO capricornIO, IErrorChecker errorChecker)
        {
            m_commandFactory = commandFactory;
            m_capricornIO = capricornIO;
            m_errorChecker = errorChecker;
        }

        /// <summary>
        /// Throws when the instrument reports an error or the reply is not a paper measurement.
        /// </summary>
        public TCapricornPaperMeasurement MeasureCapricornPaper()
        {
            // Outside the try, so a failure of SendAndReceive itself passes out unlogged and
            // unwrapped.
            SendResult result = m_capricornIO.SendAndReceive(m_commandFactory.MeasurePaper, PAPER_MEASUREMENT_SIZE, PAPER_MEASUREMENT_TIMEOUT);
            // Every failure below, the instrument's own error and a short reply included, is
            // logged and rethrown as a parse failure with the original inside.
            try
            {
                if (m_errorChecker.HasError(result))
                {
                    throw new ApplicationException(m_errorChecker.GetError(result).Message);
                }
                byte[] response = result.Response;
                if (response == null || response.Length < PAPER_MEASUREMENT_SIZE)
                {
                    throw new ApplicationException("The paper measurement reply is too short.");
                }
                return (TCapricornPaperMeasurement)Marshal.RawDeserializeEx(response, typeof(TCapricornPaperMeasurement));
            }
            catch (Exception ex)
            {
                ATSIIScanLogger.LogException(ex);
                throw new ApplicationException("Failed to parse paper measurement response.", ex);
            }
        }
    }
}
