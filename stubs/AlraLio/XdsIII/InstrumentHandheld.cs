// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
using System;
using System.Text;
using System.Threading;
using Handheld;

namespace AlraLio.XdsIII
{
	/// <summary>
	/// A handheld instrument on a line-based link: every line it sends comes to the message listeners
	/// as an EventByteData (the line without its CR LF); a line that answers a command also ends the
	/// wait of SendCommand. The subclass gives the link, the commands and the reading format.
	/// </summary>
	public abstract class InstrumentHandheld : IDisposable
	{
		/// <summary>
		/// How long a command waits for its answer, in ms.
		/// </summary>
		protected const int COMMAND_TIMEOUT = 3000;

		protected readonly InstrumentConnection m_connection;
		private readonly StringBuilder m_sbLine = new StringBuilder();
		private readonly object m_replyLock = new object();
		private string m_strReply;
		private MessageReceivedEventHandler m_messageReceivedListeners;

		protected InstrumentHandheld()
		{
			m_connection = new InstrumentConnection();
			m_connection.AddMessageReceivedListener(OnBytesReceived);
		}

		public virtual bool IsConnected
		{
			get { return m_connection.IsConnected; }
		}

		/// <summary>
		/// Opens the link on the port and checks that the instrument answers.
		/// </summary>
		/// <exception cref="InstrumentConnectionException">When the port can't be opened or nothing answers.</exception>
		public abstract void ConnectAndInit(string strPort);

		public abstract void Calibrate();

		/// <summary>
		/// Whether the message is a reading the user took on the instrument.
		/// </summary>
		public abstract bool IsHandheldMessage(MessageReceivedEvent evt);

		/// <summary>
		/// The reflectances of the last reading, in percent, or null before the first.
		/// </summary>
		public abstract double[] GetReflectanceData();

		public virtual void Disconnect()
		{
			m_connection.Disconnect();
		}

		public virtual void Dispose()
		{
			m_connection.Dispose();
		}

		public virtual void AddMessageReceivedListener(MessageReceivedEventHandler listener)
		{
			m_messageReceivedListeners += listener;
		}

		/// <summary>
		/// Whether a line answers a command (rather than being a reading).
		/// </summary>
		protected abstract bool IsReply(string strLine);

		/// <summary>
		/// Called with each line before the listeners get it.
		/// </summary>
		protected virtual void OnLineReceived(string strLine)
		{
		}

		/// <summary>
		/// Sends a command line and returns the line that answers it.
		/// </summary>
		/// <exception cref="InstrumentConnectionException">When no answer comes in time.</exception>
		protected string SendCommand(string strCommand)
		{
			lock (m_replyLock)
			{
				m_strReply = null;
				if (!m_connection.SendAsync(strCommand + "\r\n"))
				{
					throw new InstrumentConnectionException("The handheld link is not open.");
				}
				DateTime endTime = DateTime.Now.AddMilliseconds(COMMAND_TIMEOUT);
				while (m_strReply == null && DateTime.Now < endTime)
				{
					Monitor.Wait(m_replyLock, endTime - DateTime.Now > TimeSpan.Zero ? endTime - DateTime.Now : TimeSpan.Zero);
				}
				if (m_strReply == null)
				{
					throw new InstrumentConnectionException(String.Format("The handheld did not answer {0}.", strCommand));
				}
				return m_strReply;
			}
		}

		private void OnBytesReceived(MessageReceivedEvent evt)
		{
			foreach (byte by in ((EventByteData)evt).Data)
			{
				if (by != '\n')
				{
					m_sbLine.Append((char)by);
					continue;
				}
				string strLine = m_sbLine.ToString().TrimEnd('\r');
				m_sbLine.Length = 0;
				if (strLine.Length == 0)
				{
					continue;
				}
				OnLineReceived(strLine);
				if (IsReply(strLine))
				{
					lock (m_replyLock)
					{
						m_strReply = strLine;
						Monitor.PulseAll(m_replyLock);
					}
				}
				MessageReceivedEventHandler listeners = m_messageReceivedListeners;
				if (listeners != null)
				{
					listeners(new EventByteData(Encoding.ASCII.GetBytes(strLine)));
				}
			}
		}
	}
}
