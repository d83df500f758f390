// Stand-in for the maker's timer library AlraLio.Timers, which can't be had; written from this
// project's calls.
using System.Threading;
using AlraLio.Utility;

namespace AlraLio.Timers
{
    /// <summary>
    /// Raises eTick every interval on a pool thread between Start and Stop. Ticks never overlap:
    /// a tick that comes while the last one still runs is skipped.
    /// </summary>
    public class SynchronizedTimer
    {
        private readonly object m_lock = new object();
        private readonly int m_intervalMilliseconds;
        private Timer m_timer;
        private int m_running;

        public event GenericEventHandler eTick;

        public SynchronizedTimer(int intervalMilliseconds)
        {
            m_intervalMilliseconds = intervalMilliseconds;
        }

        public void Start()
        {
            lock (m_lock)
            {
                if (m_timer == null)
                {
                    m_timer = new Timer(OnTimer, null, m_intervalMilliseconds, m_intervalMilliseconds);
                }
            }
        }

        public void Stop()
        {
            lock (m_lock)
            {
                if (m_timer != null)
                {
                    m_timer.Dispose();
                    m_timer = null;
                }
            }
        }

        private void OnTimer(object state)
        {
            if (Interlocked.CompareExchange(ref m_running, 1, 0) != 0)
            {
                return;
            }
            try
            {
                GenericEventHandlerHelper.FireEvent(eTick);
            }
            finally
            {
                m_running = 0;
            }
        }
    }
}
