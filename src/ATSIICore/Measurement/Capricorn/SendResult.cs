using System.Text;

namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// The outcome of one command: whether it went through, the instrument's error code (0 for
    /// none), the reply as text and as the bytes it came in.
    /// </summary>
    public class SendResult
    {
        private readonly bool m_bSuccess;
        private readonly int m_iErrorCode;
        private readonly string m_strMessage;
        private readonly byte[] m_byarrResponse;

        public SendResult(bool success, int errorCode, string message)
            : this(success, errorCode, message, Encoding.ASCII.GetBytes(message ?? ""))
        {
        }

        public SendResult(bool success, int errorCode, string message, byte[] response)
        {
            m_bSuccess = success;
            m_iErrorCode = errorCode;
            m_strMessage = message;
            m_byarrResponse = response;
        }

        protected SendResult()
        {
        }

        public virtual bool Success
        {
            get { return m_bSuccess; }
        }

        public virtual int ErrorCode
        {
            get { return m_iErrorCode; }
        }

        public virtual string Message
        {
            get { return m_strMessage; }
        }

        public virtual byte[] Response
        {
            get { return m_byarrResponse; }
        }
    }
}
