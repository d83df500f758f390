// Stand-in for Rhino.Mocks 3.x (not served by any registry): the repository of strict mocks, with
// record, replay and verify, written from the fixtures' calls on Castle.Core's DynamicProxy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Mocks;

namespace Rhino.Mocks
{
    /// <summary>
    /// Makes mocks and holds their expectations. Calls made on a mock before ReplayAll are
    /// recorded as expectations, each expected once unless set otherwise. After ReplayAll each
    /// call must match an expectation not yet used up (in any order), or it fails; VerifyAll
    /// fails for every expectation not met and every call that failed.
    /// </summary>
    public class MockRepository
    {
        /// <summary>
        /// The call recorded last, which Expect.Call and LastCall set the options of.
        /// </summary>
        internal static Expectation s_lastCall;

        private readonly List<Expectation> m_expectations = new List<Expectation>();

        private readonly List<string> m_violations = new List<string>();

        private readonly Dictionary<string, Delegate> m_eventHandlers = new Dictionary<string, Delegate>();

        private bool m_replaying;

        private int m_mockCount;

        /// <summary>
        /// A strict mock of an interface, or of a class (its virtual members), in record mode.
        /// </summary>
        public T CreateMock<T>(params object[] argumentsForConstructor)
        {
            int mockId = ++m_mockCount;
            return (T)ProxyFactory.Create(typeof(T), argumentsForConstructor, (method, args) => Call(mockId, method, args));
        }

        /// <summary>
        /// Ends recording: from now on the mocks answer as recorded.
        /// </summary>
        public void ReplayAll()
        {
            m_replaying = true;
        }

        /// <summary>
        /// Fails if a call was refused or an expected call was not made often enough.
        /// </summary>
        public void VerifyAll()
        {
            List<string> failures;
            lock (m_expectations)
            {
                failures = m_violations.Concat(m_expectations.Where(e => !e.m_anyTimes && e.m_actualCount == 0)
                    .Select(e => e + "; Expected #1, Actual #0.")).ToList();
            }
            if (failures.Count > 0)
            {
                throw new ExpectationViolationException(string.Join(Environment.NewLine, failures));
            }
        }

        /// <summary>
        /// A call on one of the mocks: recorded, or in replay matched with an expectation.
        /// </summary>
        private object Call(int mockId, MethodInfo method, object[] args)
        {
            Expectation expectation;
            lock (m_expectations)
            {
                if (!m_replaying)
                {
                    s_lastCall = new Expectation(this, mockId, method, (object[])args.Clone());
                    m_expectations.Add(s_lastCall);
                    return null;
                }
                expectation = m_expectations.FirstOrDefault(e => e.Matches(mockId, method, args) && (e.m_anyTimes || e.m_actualCount == 0));
                if (expectation == null)
                {
                    int expectedCount = m_expectations.Count(e => e.Matches(mockId, method, args));
                    string violation = ProxyFactory.Describe(method, args) + "; Expected #" + expectedCount + ", Actual #" + (expectedCount + 1) + ".";
                    m_violations.Add(violation);
                    throw new ExpectationViolationException(violation);
                }
                expectation.m_actualCount++;
                if (method.IsSpecialName && (method.Name.StartsWith("add_") || method.Name.StartsWith("remove_")))
                {
                    string key = mockId + "." + method.Name.Substring(method.Name.IndexOf('_') + 1);
                    m_eventHandlers.TryGetValue(key, out Delegate handlers);
                    m_eventHandlers[key] = method.Name.StartsWith("add_") ? Delegate.Combine(handlers, (Delegate)args[0]) : Delegate.Remove(handlers, (Delegate)args[0]);
                }
            }
            if (expectation.m_exception != null)
            {
                throw expectation.m_exception;
            }
            return expectation.m_returnValue;
        }

        /// <summary>
        /// Calls the handlers subscribed in replay to an event of a mock.
        /// </summary>
        internal void Raise(int mockId, string eventName, object[] args)
        {
            Delegate handlers;
            lock (m_expectations)
            {
                m_eventHandlers.TryGetValue(mockId + "." + eventName, out handlers);
            }
            try
            {
                handlers?.DynamicInvoke(args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
