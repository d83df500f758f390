// Stand-in for Rhino.Mocks 3.x (not served by any registry): the options of a recorded call, as
// the fixtures set them after Expect.Call and LastCall.
using System;

namespace Rhino.Mocks.Interfaces
{
    /// <summary>
    /// What a recorded call answers in replay, and how often it is expected.
    /// </summary>
    public interface IMethodOptions<T>
    {
        /// <summary>
        /// The value the call returns.
        /// </summary>
        IMethodOptions<T> Return(T objToReturn);

        /// <summary>
        /// The exception the call throws.
        /// </summary>
        IMethodOptions<T> Throw(Exception exception);

        /// <summary>
        /// Any arguments match the call.
        /// </summary>
        IMethodOptions<T> IgnoreArguments();

        /// <summary>
        /// How often the call is expected (once unless set).
        /// </summary>
        IRepeat<T> Repeat { get; }

        /// <summary>
        /// For a recorded event subscription: raises that event on the mock, to the handlers
        /// subscribed in replay.
        /// </summary>
        IEventRaiser GetEventRaiser();
    }
}
