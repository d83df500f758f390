using System;

namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// A command's error, thrown.
    /// </summary>
    public class SimpleResultErrorException : Exception
    {
        private readonly SimpleResultError m_error;

        /// <summary>
        /// The error must not be null, because its Message becomes the exception's own message.
        /// </summary>
        public SimpleResultErrorException(SimpleResultError error)
            : base(error.Message)
        {
            m_error = error;
        }

        public SimpleResultError Error
        {
            get { return m_error; }
        }
    }
}
