/*
 * Periodically checks that the instrument still answers. Each tick of the injected timer runs
 * OnKeepAlive, which sends a keep-alive command on a separate thread and waits three seconds for
 * it. If the thread has not finished by then, the instrument is marked disconnected, the timer is
 * stopped and InstrumentDisconnectEvent fires. One lock object stops ticks from overlapping and
 * coordinates stopping the timer. SetInstrument must be called before ticks run, because
 * OnKeepAlive dereferences the instrument.
 */
using System.Threading;
using ATSIICore.Driver.Commands;
using AlraLio.Threading;
using AlraLio.Timers;
using AlraLio.Utility;
using AlraLio.Utility.Logging;

namespace ATSIICore.Measurement
{
    public class KeepAliveTimer : IKeepAliveTimer
    {
        readonly object m_lockKeepAliveObject = new object();
        private const bool RUN_KEEP_ALIVE_IN_DEBUG = false;

        private const int KEEP_ALIVE_TIMEOUT = 3000;

        private readonly SynchronizedTimer m_timerKeepAlive;

        public const int DEFAULT_PING_TIME = 1000;

        private ThreadSafeInstrument m_instrument;
        private bool m_keepAliveEventEnabled;

        public virtual event GenericEventWithBoolHandler InstrumentDisconnectEvent;

        /// <summary>
        /// The tick handler is attached here and never detached, and keep-alive events start
        /// enabled.
        /// </summary>
        public KeepAliveTimer(SynchronizedTimer timerKeepAlive)
        {
            m_keepAliveEventEnabled = true;
            m_timerKeepAlive = timerKeepAlive;
            m_timerKeepAlive.eTick += OnKeepAlive;
        }

        public void SetInstrument(ThreadSafeInstrument instrument)
        {
            m_instrument = instrument;
        }

        public void Start()
        {
            StartTimer();
        }

        private void StartTimer()
        {
            m_timerKeepAlive.Start();
        }

        public bool Stop()
        {
            // Waits at most KEEP_ALIVE_TIMEOUT for a running tick and returns false if it could
            // not take the lock. StopTimer, by contrast, blocks until the lock is free.
            if (!Monitor.TryEnter(m_lockKeepAliveObject, KEEP_ALIVE_TIMEOUT))
            {
                return false;
            }
            
            try
            {
                m_timerKeepAlive.Stop();
            }
            finally
            {
                Monitor.Exit(m_lockKeepAliveObject);
            }

            return true;
        }

        public void StopTimer()
        {   
            lock (m_lockKeepAliveObject)
            { 
                m_timerKeepAlive.Stop();
            }
        }

        public bool EnableKeepAliveEvent
        {
            set
            {
                // Disabling only makes ticks return early; the timer itself keeps running.
                m_keepAliveEventEnabled = value;
            }
        }

        public void OnKeepAlive()
        {
            if (!m_keepAliveEventEnabled)
            {
                return;
            }

            // TryEnter with no timeout returns at once, so a tick that arrives while another holds
            // the lock is skipped.
            if (!Monitor.TryEnter(m_lockKeepAliveObject))
            {
                return;
            }

            bool bInstrumentNotFound = false;
            bool bDispatchDisconnect = false;

            try
            {
                if (false == m_instrument.IsConnected())
                {
                    return;
                }

                Thread threadKeepAlive = ThreadUtility.CreateAndStartThread(KeepAliveProc, "Keep Alive Thread", ThreadPriority.AboveNormal);

                // The keep-alive thread is not stopped on timeout and finishes on its own. The
                // disconnect is reported whenever the join times out, whatever
                // SetIsConnectedTurnTrueToFalse returns.
                if (!threadKeepAlive.Join(KEEP_ALIVE_TIMEOUT)) // Wait three seconds
                {
                    bInstrumentNotFound = true;
                    m_instrument.SetIsConnectedTurnTrueToFalse();
                    bDispatchDisconnect = true;
                }
            }
            finally
            {
                Monitor.Exit(m_lockKeepAliveObject);     // Release lock
                if (bInstrumentNotFound)
                {
                    StopTimer();
                }
                if (true == bDispatchDisconnect)
                {
                    // Dispatch this after we've stopped the timer & released the lock
                    GenericEventWithBoolHandlerHelper.FireEvent(InstrumentDisconnectEvent, bInstrumentNotFound);
                }
            } 
        }

        private void KeepAliveProc()
        {
            if (!m_instrument.IsConnected())
            {
                ATSIIScanLogger.LogWarning("Instrument was not connected.  Ignoring keep-alive command.");
                return;
            }
            CommandKeepAlive cmd = new CommandKeepAlive();
            byte[] byReceiveBuffer = new byte[256];
            uint uiReceivedBytes = 0;
            uint uiStatusCode = 0;
            // bIgnoreCannotLock is true, so ThreadSafeInstrument waits only 10 ms for its send
            // lock. If another command holds that lock, the send returns false at once, the thread
            // ends quickly and no disconnect is reported.
            m_instrument.SendAndReceive(cmd.GetCommandStream(), byReceiveBuffer, 5000, ref uiReceivedBytes, ref uiStatusCode, true);
        }
    }
}
