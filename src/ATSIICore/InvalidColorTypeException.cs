using System;

namespace ATSIICore
{
    /// <summary>
    /// Exception thrown when someone tries to construct a bad subclass of ColorData
    /// Typically this is because constructed L*a*b* data contains an illuminant/observer
    /// and a density status that are both required.
    /// </summary>
    public class InvalidColorTypeException : ApplicationException
    {
        /// <summary>
        /// Thrown when colour data of an invalid kind is constructed, such as Lab data lacking its
        /// illuminant/observer or density status.
        /// </summary>
        public InvalidColorTypeException(String strMessage) : base(strMessage)
        {}
    }
}
