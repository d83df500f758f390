using System;

namespace ATSIICore.Jobs.Exceptions
{
    /// <summary>
    /// Thrown when a job could not be validated.
    /// </summary>
    public class ExceptionJobValidation : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strMessage">message</param>
        public ExceptionJobValidation( string strMessage ) : base( strMessage )
        {
        }
    }
}
