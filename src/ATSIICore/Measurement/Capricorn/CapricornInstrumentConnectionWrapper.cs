using System;
using System.Text;

namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// The instrument's Ethernet link through the ThreadSafeInstrument the keep-alive also uses.
    /// A reply is one status byte (0 when the command succeeded, else the instrument's error code)
    /// followed by the data, or by the error text.
    /// </summary>
    public class CapricornInstrumentConnectionWrapper : ICapricornInstrumentConnectionWrapper, ICapricornIO, ICapricornConnectionState
    {
        private const int DEFAULT_READ_SIZE = 1024;
        private const uint DEFAULT_TIMEOUT = 5000;

        private readonly ThreadSafeInstrument m_instrument;

        public CapricornInstrumentConnectionWrapper(ThreadSafeInstrument instrument)
        {
            m_instrument = instrument;
        }

        public SimpleResult CreateConnection(string name, uint port)
        {
            bool bCreated = m_instrument.CreateXdsEthernetConnection(name, port);
            // The error code 1 only marks that no connection could be created.
            return new SimpleResult(bCreated, bCreated ? 0 : 1);
        }

        public bool Connect()
        {
            if (!m_instrument.Connect())
            {
                return false;
            }
            // The connected flag is raised only after Connect succeeds.
            m_instrument.SetIsConnected(true);
            return true;
        }

        public bool ReconnectConnection(string name, uint port)
        {
            // The old link is closed first so the new one replaces it.
            Disconnect();
            return CreateConnection(name, port).Success && Connect();
        }

        public SendResult SendAndReceive(byte[] command)
        {
            return SendAndReceive(command, DEFAULT_READ_SIZE, DEFAULT_TIMEOUT);
        }

        public SendResult SendAndReceive(byte[] command, int readSize, int timeoutMs)
        {
            return SendAndReceive(command, readSize, (uint)timeoutMs);
        }

        /// <summary>
        /// Reads up to readSize bytes of reply data.
        /// </summary>
        public SendResult SendAndReceive(byte[] command, int readSize, uint timeout)
        {
            // One byte more than readSize for the leading status byte, so readSize counts data
            // bytes only.
            byte[] receiveBuffer = new byte[readSize + 1];
            uint uiReceived = 0;
            uint uiStatus = 0;
            // A reply with no bytes is a failure too. This keeps uiReceived - 1 below from
            // wrapping to a huge length.
            if (!m_instrument.SendAndReceive(command, receiveBuffer, timeout, ref uiReceived, ref uiStatus, false) || uiReceived == 0)
            {
                return new SendResult(false, (int)uiStatus, "The instrument did not answer.");
            }
            // For example, 5 bytes received are the status byte plus 4 data bytes.
            byte[] data = new byte[uiReceived - 1];
            Array.Copy(receiveBuffer, 1, data, 0, data.Length);
            // The status byte becomes the result's code, so 0 means the instrument accepted the
            // command.
            return new SendResult(true, receiveBuffer[0], Encoding.ASCII.GetString(data), data);
        }

        public bool IsConnected()
        {
            return m_instrument.IsConnected();
        }

        public void Disconnect()
        {
            m_instrument.SetIsConnected(false);
            m_instrument.Disconnect();
        }

        public void Dispose()
        {
            // Only closes the link and leaves the ThreadSafeInstrument itself to its other users.
            Disconnect();
        }
    }
}
