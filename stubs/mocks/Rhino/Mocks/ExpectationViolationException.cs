// Stand-in for Rhino.Mocks 3.x (not served by any registry): the failure of a mock's expectations.
using System;

namespace Rhino.Mocks
{
    /// <summary>
    /// Thrown for a call no expectation allows and for expectations not met.
    /// </summary>
    public class ExpectationViolationException : Exception
    {
        public ExpectationViolationException(string message)
            : base(message)
        {
        }
    }
}
