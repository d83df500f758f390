// Stand-in for NUnit 2's ExpectedExceptionAttribute, which NUnit 3 no longer has, for the first
// commit's fixtures; written on NUnit 3's IWrapTestMethod.
using System;
using System.Reflection;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;
using NUnit.Framework.Internal.Commands;

namespace NUnit.Framework
{
    /// <summary>
    /// The test passes only if its body throws an exception of exactly this type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class ExpectedExceptionAttribute : NUnitAttribute, IWrapTestMethod
    {
        private readonly Type m_exceptionType;

        public ExpectedExceptionAttribute(Type exceptionType)
        {
            m_exceptionType = exceptionType;
        }

        public TestCommand Wrap(TestCommand command)
        {
            return new ExpectedExceptionCommand(command, m_exceptionType);
        }

        /// <summary>
        /// Runs the test body and sets the result by the exception it threw.
        /// </summary>
        private class ExpectedExceptionCommand : DelegatingTestCommand
        {
            private readonly Type m_exceptionType;

            public ExpectedExceptionCommand(TestCommand innerCommand, Type exceptionType)
                : base(innerCommand)
            {
                m_exceptionType = exceptionType;
            }

            public override TestResult Execute(TestExecutionContext context)
            {
                Exception caught = null;
                try
                {
                    innerCommand.Execute(context);
                }
                catch (Exception e)
                {
                    caught = e;
                    while ((caught is NUnitException || caught is TargetInvocationException) && caught.InnerException != null)
                    {
                        caught = caught.InnerException;
                    }
                }
                if (caught == null)
                {
                    context.CurrentResult.SetResult(ResultState.Failure, m_exceptionType.FullName + " was expected");
                }
                else if (caught.GetType() == m_exceptionType)
                {
                    context.CurrentResult.SetResult(ResultState.Success);
                }
                else
                {
                    context.CurrentResult.SetResult(ResultState.Failure, "An unexpected exception type was thrown" + Environment.NewLine
                        + "Expected: " + m_exceptionType.FullName + Environment.NewLine + " but was: " + caught.GetType().FullName + " : " + caught.Message, caught.StackTrace);
                }
                return context.CurrentResult;
            }
        }
    }
}
