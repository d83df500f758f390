using System;

namespace ATSIICore.Exceptions
{
    /// <summary>
    /// The instrument could not be connected: what went wrong, and what the user can do.
    /// </summary>
    public class ExceptionIntelliTraxConnection : Exception
    {
        private readonly string m_strErrorDescription;
        private readonly string m_strErrorDetails;

        public ExceptionIntelliTraxConnection(string errorDescription, string errorDetails)
            : base(errorDescription)
        {
            m_strErrorDescription = errorDescription;
            m_strErrorDetails = errorDetails;
        }

        public string ErrorDescription
        {
            get { return m_strErrorDescription; }
        }

        public string ErrorDetails
        {
            get { return m_strErrorDetails; }
        }
    }
}
