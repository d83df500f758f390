// Part of the test helpers that stand in for Rhino.Mocks 3.x and NMock 1, which no registry serves:
// the proxying both share, on Castle.Core's DynamicProxy, written from the fixtures' calls.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;

namespace Mocks
{
    /// <summary>
    /// Makes the mock objects: a proxy of an interface, or a subclass of a class whose virtual
    /// members are overridden, that hands every call to a handler and returns its answer.
    /// </summary>
    internal static class ProxyFactory
    {
        private static readonly ProxyGenerator s_generator = new ProxyGenerator();

        private static readonly ProxyGenerationOptions s_options = new ProxyGenerationOptions(new ObjectMembersHook());

        /// <summary>
        /// Creates the mock. Calls that a class's constructor makes run the class's own code; every
        /// later call of an overridable member goes to the handler (method, arguments), whose
        /// result it returns.
        /// </summary>
        public static object Create(Type type, object[] constructorArguments, Func<MethodInfo, object[], object> handler)
        {
            CallInterceptor interceptor = new CallInterceptor(handler);
            object proxy = type.IsInterface
                ? s_generator.CreateInterfaceProxyWithoutTarget(type, s_options, interceptor)
                : s_generator.CreateClassProxy(type, s_options, constructorArguments, interceptor);
            interceptor.m_constructed = true;
            return proxy;
        }

        /// <summary>
        /// Whether an actual argument equals the expected one; arrays and other collections
        /// compare element by element.
        /// </summary>
        public static bool AreEqual(object expected, object actual)
        {
            if (expected is ICollection expectedItems && actual is ICollection actualItems && !(expected is string))
            {
                return expectedItems.Count == actualItems.Count
                    && expectedItems.Cast<object>().Zip(actualItems.Cast<object>(), AreEqual).All(b => b);
            }
            return object.Equals(expected, actual);
        }

        /// <summary>
        /// The call as a test failure names it: Type.Member(arguments).
        /// </summary>
        public static string Describe(MethodInfo method, object[] arguments)
        {
            return method.DeclaringType.Name + "." + method.Name + "(" + string.Join(", ", arguments.Select(Format)) + ")";
        }

        /// <summary>
        /// An argument as a test failure names it.
        /// </summary>
        public static string Format(object value)
        {
            if (value is ICollection items && !(value is string))
            {
                return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
            }
            return value == null ? "null" : value is string ? "\"" + value + "\"" : value.ToString();
        }

        /// <summary>
        /// Hands the calls to the handler once the mock is built.
        /// </summary>
        private class CallInterceptor : IInterceptor
        {
            private readonly Func<MethodInfo, object[], object> m_handler;

            internal bool m_constructed;

            public CallInterceptor(Func<MethodInfo, object[], object> handler)
            {
                m_handler = handler;
            }

            public void Intercept(IInvocation invocation)
            {
                Type returnType = invocation.Method.ReturnType;
                if (!m_constructed && !invocation.Method.IsAbstract)
                {
                    invocation.Proceed();
                    return;
                }
                object result = m_constructed ? m_handler(invocation.Method, invocation.Arguments) : null;
                if (returnType != typeof(void))
                {
                    invocation.ReturnValue = result ?? (returnType.IsValueType ? Activator.CreateInstance(returnType) : null);
                }
            }
        }

        /// <summary>
        /// Leaves Equals, GetHashCode, ToString and Finalize to the object itself, so mocks can
        /// be compared and kept in collections without expectations.
        /// </summary>
        private class ObjectMembersHook : AllMethodsHook
        {
            public override bool ShouldInterceptMethod(Type type, MethodInfo methodInfo)
            {
                return methodInfo.GetBaseDefinition().DeclaringType != typeof(object)
                    && base.ShouldInterceptMethod(type, methodInfo);
            }
        }
    }
}
