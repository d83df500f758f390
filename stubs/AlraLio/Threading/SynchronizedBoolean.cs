// Stand-in for the maker's threading library AlraLio.Threading, which can't be had; written from
// this project's calls.
namespace AlraLio.Threading
{
    /// <summary>
    /// A bool that several threads read and change under one lock.
    /// </summary>
    public class SynchronizedBoolean
    {
        private readonly object m_lock = new object();
        private bool m_value;

        public SynchronizedBoolean(bool value)
        {
            m_value = value;
        }

        public bool Value
        {
            get { lock (m_lock) { return m_value; } }
            set { lock (m_lock) { m_value = value; } }
        }

        /// <summary>
        /// Sets the value to false and says whether it was true, in one step.
        /// </summary>
        public bool TurnTrueToFalse()
        {
            lock (m_lock)
            {
                bool wasTrue = m_value;
                m_value = false;
                return wasTrue;
            }
        }
    }
}
