// Stand-in for Rhino.Mocks 3.x (not served by any registry): one call recorded on a mock.
using System;
using System.Linq;
using System.Reflection;
using Mocks;
using Rhino.Mocks.Interfaces;

namespace Rhino.Mocks
{
    /// <summary>
    /// A call recorded on a mock: its arguments, its answer and how often replay may make it.
    /// For an event subscription it also raises that event.
    /// </summary>
    internal class Expectation : IEventRaiser
    {
        private readonly MockRepository m_repository;

        internal readonly int m_mockId;

        internal readonly MethodInfo m_method;

        private readonly object[] m_arguments;

        internal bool m_ignoreArguments;

        internal object m_returnValue;

        internal Exception m_exception;

        internal bool m_anyTimes;

        internal int m_actualCount;

        public Expectation(MockRepository repository, int mockId, MethodInfo method, object[] arguments)
        {
            m_repository = repository;
            m_mockId = mockId;
            m_method = method;
            m_arguments = arguments;
        }

        /// <summary>
        /// Whether a call in replay is this one: same mock, same member, equal arguments unless
        /// they are ignored.
        /// </summary>
        public bool Matches(int mockId, MethodInfo method, object[] arguments)
        {
            return mockId == m_mockId && method == m_method
                && (m_ignoreArguments || m_arguments.Zip(arguments, ProxyFactory.AreEqual).All(b => b));
        }

        /// <summary>
        /// The event this recorded subscription is to.
        /// </summary>
        public IEventRaiser GetEventRaiser()
        {
            if (!m_method.IsSpecialName || !m_method.Name.StartsWith("add_"))
            {
                throw new InvalidOperationException("The last call was not an event subscription: " + this);
            }
            return this;
        }

        public void Raise(params object[] args)
        {
            m_repository.Raise(m_mockId, m_method.Name.Substring(4), args);
        }

        public override string ToString()
        {
            return ProxyFactory.Describe(m_method, m_arguments);
        }
    }
}
