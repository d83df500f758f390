namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// A command's error, as the user is told it.
    /// </summary>
    public class SimpleResultError
    {
        private readonly string m_strMessage;
        private readonly string m_strDetails;

        public SimpleResultError(string message, string details)
        {
            m_strMessage = message;
            m_strDetails = details;
        }

        /// <summary>
        /// Leaves message and details null, so a subclass built this way has to override Message
        /// and Details to supply them.
        /// </summary>
        protected SimpleResultError()
        {
        }

        public virtual string Message
        {
            get { return m_strMessage; }
        }

        public virtual string Details
        {
            get { return m_strDetails; }
        }
    }
}
