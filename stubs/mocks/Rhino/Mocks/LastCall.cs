// Stand-in for Rhino.Mocks 3.x (not served by any registry): LastCall as the fixtures use it.
using System;
using Rhino.Mocks.Interfaces;

namespace Rhino.Mocks
{
    /// <summary>
    /// Sets the options of the last call recorded on a mock, for calls that return nothing.
    /// </summary>
    public static class LastCall
    {
        /// <summary>
        /// Any arguments match the last call.
        /// </summary>
        public static IMethodOptions<object> IgnoreArguments()
        {
            return MethodOptions<object>.ForLastCall().IgnoreArguments();
        }

        /// <summary>
        /// The last call throws this exception in replay.
        /// </summary>
        public static IMethodOptions<object> Throw(Exception exception)
        {
            return MethodOptions<object>.ForLastCall().Throw(exception);
        }
    }
}
