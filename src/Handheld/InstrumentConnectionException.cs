using System;

namespace Handheld
{
	/// <summary>
	/// A handheld instrument could not be connected or did not answer.
	/// </summary>
	public class InstrumentConnectionException : Exception
	{
		public InstrumentConnectionException(string message)
			: base(message)
		{
		}
	}
}
