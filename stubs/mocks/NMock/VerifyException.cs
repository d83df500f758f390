// Stand-in for NMock 1 (not served by any registry): the failure of a mock's expectations.
using System;

namespace NMock
{
    /// <summary>
    /// Thrown for a call the mock does not expect, a call with other arguments, and by Verify for
    /// expected calls not made.
    /// </summary>
    public class VerifyException : Exception
    {
        public VerifyException(string message)
            : base(message)
        {
        }
    }
}
