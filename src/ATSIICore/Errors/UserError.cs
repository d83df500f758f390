namespace ATSIICore.Errors
{
    /// <summary>
    /// An error to report to the user: what happened, and the details.
    /// </summary>
    public class UserError
    {
        private readonly string m_strMessage;
        private readonly string m_strDetails;

        public UserError(string message, string details)
        {
            m_strMessage = message;
            m_strDetails = details;
        }

        public string Message
        {
            get { return m_strMessage; }
        }

        public string Details
        {
            get { return m_strDetails; }
        }
    }
}
