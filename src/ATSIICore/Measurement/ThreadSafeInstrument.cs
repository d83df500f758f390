/*
 * Wraps InstrumentConnection so commands are serialized and refused while the instrument is marked
 * disconnected. The SendAndReceive and protected SendAsync overloads that take bIgnoreCannotLock
 * share one lock. They wait 10 or 60000 ms for it, check the connected flag, then call the base
 * connection directly. The inherited SendAndReceive overloads shown here are overridden to throw
 * NotSupportedException, and the inherited SendAsync overloads are forwarded only in Capricorn
 * mode. The connected flag starts false and is changed through SetIsConnected or
 * SetIsConnectedTurnTrueToFalse.
 */
using System;
using System.Text;
using System.Threading;
using ATSIICore.Util;
using AlraLio.Threading;
using AlraLio.Utility.Logging;
using AlraLio.XdsIII;

namespace ATSIICore.Measurement
{
    public class ThreadSafeInstrument : InstrumentConnection
    {
        private readonly InstrumentOptions instrumentOptions;

        private const int LOCK_TIMEOUT = 60000;

        /// <summary>
        /// This is the lock wait used when bIgnoreCannotLock is true, so such callers give up
        /// almost at once instead of queuing behind a long command.
        /// </summary>
        private const int IGNORELOCK_TIMEOUT = 10;

        private readonly SynchronizedBoolean m_sbIsConnected;

        private readonly object m_lockSendAsyncObject;
        
        public ThreadSafeInstrument(InstrumentOptions instrumentOptions)
        {
            this.instrumentOptions = instrumentOptions;
            m_sbIsConnected = new SynchronizedBoolean(false);
            m_lockSendAsyncObject = new object();
        }

        protected ThreadSafeInstrument()
        {
            m_sbIsConnected = new SynchronizedBoolean(false);
            m_lockSendAsyncObject = new object();
        }

        protected bool SendAsync(byte[] bysendBuffer, byte byDeviceID, EIcpMessageType icpMessageType, bool bIgnoreCannotLock)
        {
            int nLockTimeout = bIgnoreCannotLock ? IGNORELOCK_TIMEOUT : LOCK_TIMEOUT;
            if (!Monitor.TryEnter(m_lockSendAsyncObject, nLockTimeout))
            {
                // On a lock timeout the outgoing bytes are decoded as ASCII only to put them into
                // the log message.
                char[] characters = Encoding.ASCII.GetChars(bysendBuffer);
                ATSIIScanLogger.LogEvent(string.Format("Timeout trying to send message to Instrument {0}", new string(characters)));
                return false;
            }

            try
            {
                // A disconnected instrument yields false without reaching the base connection, and
                // the finally still releases the lock.
                if (!IsConnected())
                {
                    ATSIIScanLogger.LogWarning("Instrument not connected.");
                    return false;
                }

                // Calling base directly means the Capricorn-mode check in this class's
                // three-argument SendAsync override is not applied.
                return base.SendAsync(bysendBuffer, byDeviceID, icpMessageType);
            }
            finally
            {
                Monitor.Exit(m_lockSendAsyncObject);
            }
        }

        public virtual bool SendAndReceive(byte[] bySendBuffer, byte[] ptrRcvBuffer, uint uiTimeout, ref uint uiNumBytesReceived, ref uint uiStatusCode, bool bIgnoreCannotLock)
        {
            int nLockTimeout = bIgnoreCannotLock ? IGNORELOCK_TIMEOUT : LOCK_TIMEOUT;
            if (!Monitor.TryEnter(m_lockSendAsyncObject, nLockTimeout))
            {
                char[] characters = Encoding.ASCII.GetChars(bySendBuffer);
                ATSIIScanLogger.LogEvent(string.Format("Timeout trying to send message to Instrument {0}", new string(characters)));
                return false;
            }

            try
            {
                if (!IsConnected())
                {
                    ATSIIScanLogger.LogWarning("Instrument not connected.");
                    return false;
                }

                // Device ID 0 and the Data message type are fixed. Calling base bypasses the
                // overrides below that throw NotSupportedException.
                return base.SendAndReceive(bySendBuffer, 0, EIcpMessageType.Data, ptrRcvBuffer, uiTimeout, ref uiNumBytesReceived, ref uiStatusCode);
            }
            finally
            {
                Monitor.Exit(m_lockSendAsyncObject);
            }
        }

        public bool SendAndReceiveDoNotCareAboutResponse(byte[] command, bool bIgnoreCannotLock)
        {
            // Uses a 256-byte buffer and a timeout of 5000. The received bytes and status are
            // discarded and only the send result is returned.
            byte[] rcvBuffer = new byte[256];

            const uint COMMANDTIMEOUT = 5000;

            uint numBytesReceived = 0;
            uint status = 0;

            return SendAndReceive(command, rcvBuffer, COMMANDTIMEOUT, ref numBytesReceived, ref status, bIgnoreCannotLock);
        }

        public virtual bool IsConnected()
        {
            return m_sbIsConnected.Value;
        }

        public virtual void SetIsConnected(bool bIsConnected)
        {
            m_sbIsConnected.Value = bIsConnected;
        }

        public virtual bool SetIsConnectedTurnTrueToFalse()
        {
            // Forwards the result of the flag's TurnTrueToFalse; KeepAliveTimer ignores it.
            return m_sbIsConnected.TurnTrueToFalse();
        }

        public override bool SendAsync(byte[] bysendBuffer)
        {
            // Outside Capricorn mode each of the four public SendAsync overrides throws
            // NotSupportedException instead of sending.
            if (IsCapricornMode())
            {
                return base.SendAsync(bysendBuffer);
            }
            throw new NotSupportedException();
        }

        private bool IsCapricornMode()
        {
            return instrumentOptions.GetIsCapricornMode();
        }

        public override bool SendAsync(string strSendBuffer)
        {
            if (IsCapricornMode())
            {
                return base.SendAsync(strSendBuffer);
            }
            throw new NotSupportedException();
        }

        public override bool SendAsync(byte[] bysendBuffer, byte byDeviceID, EIcpMessageType eIcpMessageType)
        {
            if (IsCapricornMode())
            {
                return base.SendAsync(bysendBuffer, byDeviceID, eIcpMessageType);
            }
            throw new NotSupportedException();
        }

        public override bool SendAsync(string strSendBuffer, byte byDeviceID, EIcpMessageType eIcpMessageType)
        {
            if (IsCapricornMode())
            {
                return base.SendAsync(strSendBuffer, byDeviceID, eIcpMessageType);
            }
            throw new NotSupportedException();
        }

        public override bool SendAndReceive(byte[] bySendBuffer, byte byDeviceID, EIcpMessageType eIcpMessageType, byte[] ptrRcvBuffer, uint uiTimeout,
            ref uint uiNumBytesReceived, ref uint uiStatusCode)
        {
            // All four inherited SendAndReceive overloads are blocked, so callers must use the
            // overload that takes bIgnoreCannotLock and goes through the lock.
            throw new NotSupportedException();
        }

        public override bool SendAndReceive(byte[] bySendBuffer, byte[] ptrRcvBuffer, uint uiTimeout, ref uint uiNumBytesReceived, ref uint uiStatusCode)
        {
            throw new NotSupportedException();
        }

        public override bool SendAndReceive(string strSendBuffer, byte byDeviceID, EIcpMessageType eIcpMessageType, byte[] ptrRcvBuffer, uint uiTimeout,
            ref uint uiNumBytesReceived, ref uint uiStatusCode)
        {
            throw new NotSupportedException();
        }

        public override bool SendAndReceive(string strSendBuffer, byte[] ptrRcvBuffer, uint uiTimeout, ref uint uiNumBytesReceived, ref uint uiStatusCode)
        {
            throw new NotSupportedException();
        }
    }
}
