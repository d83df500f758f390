// Stand-in for NMock 1 (not served by any registry): expectations set by member name and checked
// on each call and by Verify, written from the fixtures' calls on Castle.Core's DynamicProxy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mocks;
using NMock.Constraints;

namespace NMock
{
    /// <summary>
    /// A mock whose members (methods by name, properties by property name) are expected one call
    /// at a time: each call of a member takes that member's next expectation, in the order they
    /// were set, and must have its arguments (values, or constraints). A member with a set-up
    /// result answers any further calls with it. Any other call fails; so does Verify while an
    /// expectation is left or after a call has failed.
    /// </summary>
    public class Mock
    {
        private readonly Type m_type;

        private readonly object m_instance;

        private readonly Dictionary<string, Queue<ExpectedCall>> m_expectedCalls = new Dictionary<string, Queue<ExpectedCall>>();

        private readonly Dictionary<string, object> m_results = new Dictionary<string, object>();

        private readonly HashSet<string> m_forbidden = new HashSet<string>();

        private readonly List<string> m_failures = new List<string>();

        protected Mock(Type type)
        {
            m_type = type;
            m_instance = ProxyFactory.Create(type, new object[0], Call);
        }

        /// <summary>
        /// The mock object to hand to the code under test.
        /// </summary>
        public object MockInstance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// Expects one call of the member with these arguments.
        /// </summary>
        public void Expect(string methodName, params object[] args)
        {
            ExpectAndReturn(methodName, null, args);
        }

        /// <summary>
        /// Expects one call of the member with these arguments, which returns the result.
        /// </summary>
        public void ExpectAndReturn(string methodName, object result, params object[] args)
        {
            lock (m_expectedCalls)
            {
                if (!m_expectedCalls.ContainsKey(methodName))
                {
                    m_expectedCalls[methodName] = new Queue<ExpectedCall>();
                }
                m_expectedCalls[methodName].Enqueue(new ExpectedCall(result, args));
            }
        }

        /// <summary>
        /// The member must not be called.
        /// </summary>
        public void ExpectNoCall(string methodName, params Type[] argTypes)
        {
            lock (m_expectedCalls)
            {
                m_forbidden.Add(methodName);
            }
        }

        /// <summary>
        /// The member answers any number of calls (left when its expectations are used up) with
        /// the result.
        /// </summary>
        public void SetupResult(string methodName, object returnVal, params Type[] argTypes)
        {
            lock (m_expectedCalls)
            {
                m_results[methodName] = returnVal;
            }
        }

        /// <summary>
        /// Fails if a call failed or an expected call was not made.
        /// </summary>
        public void Verify()
        {
            List<string> failures;
            lock (m_expectedCalls)
            {
                failures = m_failures.Concat(m_expectedCalls.Where(p => p.Value.Count > 0)
                    .Select(p => m_type.Name + "." + p.Key + "() expected " + p.Value.Count + " more time(s)")).ToList();
            }
            if (failures.Count > 0)
            {
                throw new VerifyException(string.Join(Environment.NewLine, failures));
            }
        }

        /// <summary>
        /// A call on the mock object.
        /// </summary>
        private object Call(MethodInfo method, object[] args)
        {
            string name = method.IsSpecialName && (method.Name.StartsWith("get_") || method.Name.StartsWith("set_")) ? method.Name.Substring(4) : method.Name;
            string failure;
            lock (m_expectedCalls)
            {
                m_expectedCalls.TryGetValue(name, out Queue<ExpectedCall> calls);
                if (m_forbidden.Contains(name))
                {
                    failure = ProxyFactory.Describe(method, args) + " should not be called";
                }
                else if (calls != null && calls.Count > 0)
                {
                    ExpectedCall call = calls.Dequeue();
                    if (call.Matches(args))
                    {
                        return call.m_result;
                    }
                    failure = ProxyFactory.Describe(method, args) + " called with other arguments than expected: (" + string.Join(", ", call.m_args.Select(ProxyFactory.Format)) + ")";
                }
                else if (m_results.TryGetValue(name, out object result))
                {
                    return result;
                }
                else
                {
                    failure = ProxyFactory.Describe(method, args) + (calls == null ? " not expected" : " called too many times");
                }
                m_failures.Add(failure);
            }
            throw new VerifyException(failure);
        }

        /// <summary>
        /// One expected call: its arguments and result.
        /// </summary>
        private class ExpectedCall
        {
            internal readonly object m_result;

            internal readonly object[] m_args;

            public ExpectedCall(object result, object[] args)
            {
                m_result = result;
                m_args = args;
            }

            public bool Matches(object[] args)
            {
                return args.Length == m_args.Length
                    && m_args.Zip(args, (e, a) => e is IConstraint constraint ? constraint.Eval(a) : ProxyFactory.AreEqual(e, a)).All(b => b);
            }
        }
    }
}
