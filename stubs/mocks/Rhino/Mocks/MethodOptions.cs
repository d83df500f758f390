// Stand-in for Rhino.Mocks 3.x (not served by any registry): sets the options of a recorded call.
using System;
using Rhino.Mocks.Interfaces;

namespace Rhino.Mocks
{
    /// <summary>
    /// The options of one recorded call, as Expect.Call and LastCall hand them out.
    /// </summary>
    internal class MethodOptions<T> : IMethodOptions<T>, IRepeat<T>
    {
        private readonly Expectation m_expectation;

        public MethodOptions(Expectation expectation)
        {
            m_expectation = expectation;
        }

        public IMethodOptions<T> Return(T objToReturn)
        {
            m_expectation.m_returnValue = objToReturn;
            return this;
        }

        public IMethodOptions<T> Throw(Exception exception)
        {
            m_expectation.m_exception = exception;
            return this;
        }

        public IMethodOptions<T> IgnoreArguments()
        {
            m_expectation.m_ignoreArguments = true;
            return this;
        }

        public IRepeat<T> Repeat
        {
            get { return this; }
        }

        public IMethodOptions<T> Any()
        {
            m_expectation.m_anyTimes = true;
            return this;
        }

        public IEventRaiser GetEventRaiser()
        {
            return m_expectation.GetEventRaiser();
        }

        /// <summary>
        /// The last call recorded on any mock.
        /// </summary>
        internal static MethodOptions<T> ForLastCall()
        {
            if (MockRepository.s_lastCall == null)
            {
                throw new InvalidOperationException("No call has been recorded on a mock.");
            }
            return new MethodOptions<T>(MockRepository.s_lastCall);
        }
    }
}
