namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// Whether a link operation succeeded, and the error code it left.
    /// </summary>
    public class SimpleResult
    {
        private readonly bool m_bSuccess;
        private readonly int m_iErrorCode;

        public SimpleResult(bool success, int errorCode)
        {
            m_bSuccess = success;
            m_iErrorCode = errorCode;
        }

        public bool Success
        {
            get { return m_bSuccess; }
        }

        public int ErrorCode
        {
            get { return m_iErrorCode; }
        }
    }
}
