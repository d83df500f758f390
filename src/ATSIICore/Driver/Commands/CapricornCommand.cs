using System;
using System.Text;

namespace ATSIICore.Driver.Commands
{
    /// <summary>
    /// An instrument command: its two-letter ASCII code followed by the binary arguments, if any.
    /// The instrument answers with one status byte (0 when the command succeeded, else the error
    /// code) followed by the reply data, or the error text.
    /// </summary>
    public class CapricornCommand : ICommandEncoder
    {
        public const string KEEP_ALIVE = "KA";
        public const string CONFIGURE = "CF";
        public const string OEM_TYPE = "OT";
        public const string OPTICS_TYPE = "OP";
        public const string INSTRUMENT_TYPE = "IT";
        public const string GET_TRACK_LENGTH = "TL";
        public const string SET_TRACK_LENGTH = "TS";
        public const string DISABLE_EVENTS = "DE";
        public const string ENABLE_SPOT = "SE";
        public const string DISABLE_SPOT = "SD";
        public const string SPOT_MEASUREMENT = "SM";
        public const string MEASURE_PAPER = "MP";
        public const string CALIBRATE = "CA";
        public const string LAST_CALIBRATION = "LC";
        public const string CALIBRATION_CHECK = "CC";
        public const string LED_DEFAULT = "L0";
        public const string LED_CALIBRATION_ERROR = "L1";

        private readonly string m_strCode;
        private readonly byte[] m_byarrArguments;

        public CapricornCommand(string strCode) : this(strCode, new byte[0])
        {
        }

        public CapricornCommand(string strCode, byte[] byarrArguments)
        {
            m_strCode = strCode;
            m_byarrArguments = byarrArguments;
        }

        public byte[] GetCommandStream()
        {
            byte[] code = Encoding.ASCII.GetBytes(m_strCode);
            byte[] stream = new byte[code.Length + m_byarrArguments.Length];
            Array.Copy(code, stream, code.Length);
            Array.Copy(m_byarrArguments, 0, stream, code.Length, m_byarrArguments.Length);
            return stream;
        }
    }
}
