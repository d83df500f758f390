// Stand-in for the maker's AlraLio.Utility.Rhino.MockTestClass (the maker's test library can't be
// had), written from the fixtures that derive from it: a Rhino.Mocks fixture base.
using System;
using NUnit.Framework;
using Rhino.Mocks;

namespace AlraLio.Utility.Rhino
{
    /// <summary>
    /// Base of the Rhino.Mocks fixtures. Before each test it makes a fresh repository and calls
    /// SetupImpl, which makes the mocks, records what every test expects and may store the
    /// construction of the object under test. A test records its own expectations, then
    /// ReplayAndVerify replays, constructs, runs the test body and verifies.
    /// </summary>
    public abstract class MockTestClass
    {
        private MockRepository m_mocks;

        private Action m_constructor;

        /// <summary>
        /// The repository of this test's mocks.
        /// </summary>
        protected MockRepository Mocks
        {
            get { return m_mocks; }
        }

        [SetUp]
        public void SetUp()
        {
            m_mocks = new MockRepository();
            m_constructor = null;
            SetupImpl();
        }

        /// <summary>
        /// Makes the mocks and records what every test of the fixture expects.
        /// </summary>
        protected abstract void SetupImpl();

        /// <summary>
        /// A strict mock in this test's repository.
        /// </summary>
        protected T CreateMock<T>()
        {
            return m_mocks.CreateMock<T>();
        }

        /// <summary>
        /// Stores the construction of the object under test, run in replay by ReplayAndVerify.
        /// </summary>
        protected void StoreConstructor(Action constructor)
        {
            m_constructor = constructor;
        }

        /// <summary>
        /// Replays the recorded calls, runs the stored construction and the test body, then
        /// verifies every expectation.
        /// </summary>
        protected void ReplayAndVerify(Action test)
        {
            m_mocks.ReplayAll();
            m_constructor?.Invoke();
            test();
            m_mocks.VerifyAll();
        }
    }
}
