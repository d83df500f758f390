using System;

namespace Handheld
{
	/// <summary>
	/// A handheld instrument refused a command, with the error code it gave.
	/// </summary>
	public class InstrumentCommandException : Exception
	{
		private readonly int m_iErrorCode;

		public InstrumentCommandException(string message, int iErrorCode)
			: base(message)
		{
			m_iErrorCode = iErrorCode;
		}

		public int ErrorCode
		{
			get { return m_iErrorCode; }
		}
	}
}
