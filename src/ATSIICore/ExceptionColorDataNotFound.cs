using System;

namespace ATSIICore
{
    //This class is thrown when color data cannot be found in the data store.
    public class ExceptionColorDataNotFound : Exception
    {
        /// <summary>
        /// Thrown when colour data is missing from the data store.
        /// </summary>
        public ExceptionColorDataNotFound()
        {
            //Default constructor
        }

        public ExceptionColorDataNotFound(string strMessage)
            : base(strMessage)
        {
            //Override this to add a message
        }
    }
}
