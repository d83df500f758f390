// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AlraLio.Utility;

namespace AlraLio.XdsIII
{
	/// <summary>
	/// A link to an instrument on a serial port (System.IO.Ports, through
	/// SerialPortCommunicationHandler) or on Ethernet (TCP). CreateXdsSerialConnection or
	/// CreateXdsEthernetConnection sets it up, Connect opens it; from
	/// then on a reader thread hands every chunk of bytes that arrives to the message listeners as an
	/// EventByteData. With EProtocol.NONE the bytes are sent as they are.
	/// </summary>
	public class InstrumentConnection : IDisposable
	{
		/// <summary>
		/// SendAndReceive takes a reply as complete when no more bytes come for this long.
		/// </summary>
		private const int REPLY_GAP = 50;

		private const int CONNECT_TIMEOUT = 5000;

		private readonly object m_lock = new object();
		private string m_strPort;
		private SerialPortCommunicationHandler m_handler;
		private string m_strHost;
		private uint m_uiTcpPort;
		private TcpClient m_tcpClient;
		private Stream m_tcpStream;
		private Thread m_readerThread;
		private volatile bool m_bConnected;
		private MessageReceivedEventHandler m_messageReceivedListeners;

		public InstrumentConnection()
		{
		}

		public virtual bool IsConnected
		{
			get { return m_bConnected; }
		}

		/// <summary>
		/// Sets up (does not open) a serial link. bHardwareHandshake chooses RTS/CTS over no
		/// handshake. Returns false when the port is not named or a link is open.
		/// </summary>
		public virtual bool CreateXdsSerialConnection(string strPort, int iBaudRate, EParity parity, int iDataBits,
			EStopBits stopBits, bool bHardwareHandshake, EProtocol protocol)
		{
			if (String.IsNullOrEmpty(strPort) || m_bConnected)
			{
				return false;
			}
			m_strPort = strPort;
			m_strHost = null;
			m_handler = new SerialPortCommunicationHandler(iBaudRate, (Parity)parity, iDataBits, (StopBits)stopBits,
				bHardwareHandshake ? Handshake.RequestToSend : Handshake.None);
			return true;
		}

		/// <summary>
		/// Sets up (does not open) a TCP link to the instrument at host:port. Returns false when the
		/// host is not named or a link is open.
		/// </summary>
		public virtual bool CreateXdsEthernetConnection(string strHost, uint uiPort)
		{
			if (String.IsNullOrEmpty(strHost) || m_bConnected)
			{
				return false;
			}
			m_strHost = strHost;
			m_uiTcpPort = uiPort;
			m_strPort = strHost + ":" + uiPort;
			m_handler = null;
			return true;
		}

		/// <summary>
		/// Opens the link set up before and starts reading. False when there is none, or the port is
		/// missing or busy.
		/// </summary>
		public virtual bool Connect()
		{
			lock (m_lock)
			{
				if (m_bConnected)
				{
					return true;
				}
				if (m_strHost != null)
				{
					if (!OpenTcp())
					{
						return false;
					}
				}
				else if (m_handler == null || !m_handler.OpenComPort(m_strPort, false))
				{
					return false;
				}
				m_bConnected = true;
				m_readerThread = new Thread(ReadLoop);
				m_readerThread.Name = "Instrument link " + m_strPort;
				m_readerThread.IsBackground = true;
				m_readerThread.Start();
				return true;
			}
		}

		/// <summary>
		/// Stops the reader and closes the port. True when the link was open.
		/// </summary>
		public virtual bool Disconnect()
		{
			Thread readerThread;
			bool bWasConnected;
			lock (m_lock)
			{
				bWasConnected = m_bConnected;
				m_bConnected = false;
				readerThread = m_readerThread;
				m_readerThread = null;
			}
			if (m_tcpClient != null)
			{
				// Closing ends the reader's blocking read.
				m_tcpClient.Close();
				m_tcpClient = null;
				m_tcpStream = null;
			}
			if (readerThread != null && readerThread != Thread.CurrentThread)
			{
				readerThread.Join(2000);
			}
			if (m_handler != null)
			{
				m_handler.CloseComPort();
			}

			return bWasConnected;
		}

		public virtual void Dispose()
		{
			Disconnect();
		}

		public virtual void AddMessageReceivedListener(MessageReceivedEventHandler listener)
		{
			lock (m_lock)
			{
				m_messageReceivedListeners += listener;
			}
		}

		public virtual void RemoveMessageReceivedListener(MessageReceivedEventHandler listener)
		{
			lock (m_lock)
			{
				m_messageReceivedListeners -= listener;
			}
		}

		public virtual bool SendAsync(byte[] bysendBuffer)
		{
			return SendAsync(bysendBuffer, 0, EIcpMessageType.Data);
		}

		public virtual bool SendAsync(string strSendBuffer)
		{
			return SendAsync(strSendBuffer, 0, EIcpMessageType.Data);
		}

		public virtual bool SendAsync(string strSendBuffer, byte byDeviceID, EIcpMessageType eIcpMessageType)
		{
			return SendAsync(Encoding.ASCII.GetBytes(strSendBuffer), byDeviceID, eIcpMessageType);
		}

		/// <summary>
		/// Writes the bytes and returns at once; a reply comes to the message listeners. False when
		/// the link is not open or the write fails.
		/// </summary>
		public virtual bool SendAsync(byte[] bysendBuffer, byte byDeviceID, EIcpMessageType eIcpMessageType)
		{
			if (!m_bConnected)
			{
				return false;
			}
			try
			{
				if (m_tcpStream != null)
				{
					m_tcpStream.Write(bysendBuffer, 0, bysendBuffer.Length);
				}
				else
				{
					m_handler.Write(bysendBuffer, 0, bysendBuffer.Length);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public virtual bool SendAndReceive(byte[] bySendBuffer, byte[] ptrRcvBuffer, uint uiTimeout, ref uint uiNumBytesReceived, ref uint uiStatusCode)
		{
			return SendAndReceive(bySendBuffer, 0, EIcpMessageType.Data, ptrRcvBuffer, uiTimeout, ref uiNumBytesReceived, ref uiStatusCode);
		}

		public virtual bool SendAndReceive(string strSendBuffer, byte[] ptrRcvBuffer, uint uiTimeout, ref uint uiNumBytesReceived, ref uint uiStatusCode)
		{
			return SendAndReceive(Encoding.ASCII.GetBytes(strSendBuffer), ptrRcvBuffer, uiTimeout, ref uiNumBytesReceived, ref uiStatusCode);
		}

		public virtual bool SendAndReceive(string strSendBuffer, byte byDeviceID, EIcpMessageType eIcpMessageType, byte[] ptrRcvBuffer, uint uiTimeout,
			ref uint uiNumBytesReceived, ref uint uiStatusCode)
		{
			return SendAndReceive(Encoding.ASCII.GetBytes(strSendBuffer), byDeviceID, eIcpMessageType, ptrRcvBuffer, uiTimeout, ref uiNumBytesReceived, ref uiStatusCode);
		}

		/// <summary>
		/// Sends and waits up to uiTimeout ms for the reply, which ends when no byte follows for
		/// REPLY_GAP ms or the buffer is full. The reply is copied into ptrRcvBuffer. The status is 0
		/// when a reply came, 1 when the send failed and 2 when nothing came in time.
		/// </summary>
		public virtual bool SendAndReceive(byte[] bySendBuffer, byte byDeviceID, EIcpMessageType eIcpMessageType, byte[] ptrRcvBuffer, uint uiTimeout,
			ref uint uiNumBytesReceived, ref uint uiStatusCode)
		{
			int iReceived = 0;
			DateTime lastByteTime = DateTime.MaxValue;
			object replyLock = new object();
			MessageReceivedEventHandler collector = delegate(MessageReceivedEvent evt)
			{
				byte[] data = ((EventByteData)evt).Data;
				lock (replyLock)
				{
					int iCount = Math.Min(data.Length, ptrRcvBuffer.Length - iReceived);
					Array.Copy(data, 0, ptrRcvBuffer, iReceived, iCount);
					iReceived += iCount;
					lastByteTime = DateTime.Now;
				}
			};
			AddMessageReceivedListener(collector);
			try
			{
				if (!SendAsync(bySendBuffer, byDeviceID, eIcpMessageType))
				{
					uiStatusCode = 1;
					return false;
				}
				DateTime endTime = DateTime.Now.AddMilliseconds(uiTimeout);
				while (DateTime.Now < endTime)
				{
					Thread.Sleep(10);
					lock (replyLock)
					{
						if (iReceived == ptrRcvBuffer.Length ||
							(iReceived > 0 && (DateTime.Now - lastByteTime).TotalMilliseconds >= REPLY_GAP))
						{
							break;
						}
					}
				}
			}
			finally
			{
				RemoveMessageReceivedListener(collector);
			}
			lock (replyLock)
			{
				uiNumBytesReceived = (uint)iReceived;
				uiStatusCode = iReceived > 0 ? 0u : 2u;
				return iReceived > 0;
			}
		}

		/// <summary>
		/// Opens the TCP link, giving up after CONNECT_TIMEOUT ms.
		/// </summary>
		private bool OpenTcp()
		{
			TcpClient client = new TcpClient();
			try
			{
				if (!client.ConnectAsync(m_strHost, (int)m_uiTcpPort).Wait(CONNECT_TIMEOUT))
				{
					client.Close();
					return false;
				}
				client.NoDelay = true;
			}
			catch (Exception)
			{
				client.Close();
				return false;
			}
			m_tcpClient = client;
			m_tcpStream = client.GetStream();
			return true;
		}

		/// <summary>
		/// Reads until Disconnect. A read error (the port went away) ends the link.
		/// </summary>
		private void ReadLoop()
		{
			byte[] buffer = new byte[1024];
			while (m_bConnected)
			{
				int iCount;
				try
				{
					iCount = m_tcpStream != null ? m_tcpStream.Read(buffer, 0, buffer.Length) : m_handler.Read(buffer, 0, buffer.Length);
				}
				catch (Exception)
				{
					m_bConnected = false;
					break;
				}
				if (iCount == 0 && m_tcpStream != null)
				{
					// The instrument closed the TCP link.
					m_bConnected = false;
					break;
				}
				if (iCount > 0 && m_bConnected)
				{
					byte[] data = new byte[iCount];
					Array.Copy(buffer, data, iCount);
					FireMessageReceived(new EventByteData(data));
				}
			}
		}

		private void FireMessageReceived(MessageReceivedEvent evt)
		{
			MessageReceivedEventHandler listeners;
			lock (m_lock)
			{
				listeners = m_messageReceivedListeners;
			}
			if (listeners == null)
			{
				return;
			}
			foreach (MessageReceivedEventHandler listener in listeners.GetInvocationList())
			{
				try
				{
					listener(evt);
				}
				catch (Exception)
				{
					// One listener's fault neither stops the others nor the link.
				}
			}
		}
	}
}
