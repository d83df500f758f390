// Stand-in for Rhino.Mocks 3.x (not served by any registry): Expect.Call as the fixtures use it.
using Rhino.Mocks.Interfaces;

namespace Rhino.Mocks
{
    /// <summary>
    /// Sets what a call just recorded on a mock returns: Expect.Call(mock.Method()).Return(x).
    /// </summary>
    public static class Expect
    {
        /// <summary>
        /// The options of the call made in the argument (the last call recorded).
        /// </summary>
        public static IMethodOptions<T> Call<T>(T ignored)
        {
            return MethodOptions<T>.ForLastCall();
        }
    }
}
