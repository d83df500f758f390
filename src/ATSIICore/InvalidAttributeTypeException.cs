using System;
namespace ATSIICore
{
	/// <summary>
	/// This exception is thrown when an attribute is not valid for a certain color.
	/// </summary>
	public class InvalidAttributeTypeException : ApplicationException
	{
		/// <summary>
		/// Thrown when an attribute does not apply to a given colour.
		/// </summary>
		public InvalidAttributeTypeException(String strMessage) : base(strMessage) {}
	}
}
