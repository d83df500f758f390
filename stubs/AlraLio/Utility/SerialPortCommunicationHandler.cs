// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System;
using System.IO;
using System.IO.Ports;

namespace AlraLio.Utility
{
	/// <summary>
	/// Opens one serial port for reading and writing, on System.IO.Ports.
	///
	/// Mono's SerialPort can't open a pseudo-terminal (it sets the DTR line, which a pseudo-terminal
	/// lacks): such a port is then opened as its device file, with the line settings its maker gave
	/// it, and held without sharing, so that a second open of it in this program finds it busy; a
	/// read returns when the terminal's read timer (VMIN 0, VTIME) runs out.
	/// </summary>
	public class SerialPortCommunicationHandler
	{
		/// <summary>
		/// How long a read waits for bytes before it returns 0.
		/// </summary>
		private const int READ_TIMEOUT = 100;

		private readonly int m_iBaudRate;
		private readonly Parity m_parity;
		private readonly int m_iDataBits;
		private readonly StopBits m_stopBits;
		private readonly Handshake m_handshake;

		private SerialPort m_serialPort;
		private Stream m_stream;

		/// <summary>
		/// 9600 baud, 8 data bits, no parity, one stop bit, no handshake.
		/// </summary>
		public SerialPortCommunicationHandler()
			: this(9600, Parity.None, 8, StopBits.One, Handshake.None)
		{
		}

		public SerialPortCommunicationHandler(int iBaudRate, Parity parity, int iDataBits, StopBits stopBits, Handshake handshake)
		{
			m_iBaudRate = iBaudRate;
			m_parity = parity;
			m_iDataBits = iDataBits;
			m_stopBits = stopBits;
			m_handshake = handshake;
		}

		/// <summary>
		/// Opens the port. Returns false when it doesn't exist, is busy or can't be opened; with
		/// bThrowOnError the cause is thrown instead.
		/// </summary>
		public virtual bool OpenComPort(string strPort, bool bThrowOnError)
		{
			CloseComPort();
			SerialPort serialPort = new SerialPort(strPort, m_iBaudRate, m_parity, m_iDataBits, m_stopBits);
			serialPort.Handshake = m_handshake;
			serialPort.ReadTimeout = READ_TIMEOUT;
			try
			{
				try
				{
					serialPort.Open();
					m_serialPort = serialPort;
					m_stream = serialPort.BaseStream;
				}
				catch (IOException)
				{
					// A pseudo-terminal (or a port that is gone: then this throws too). It is held
					// without sharing, so a second open of it in this program finds it busy.
					m_stream = new FileStream(strPort, FileMode.Open, FileAccess.ReadWrite, FileShare.None, 1);
				}
				return true;
			}
			catch (Exception)
			{
				CloseComPort();
				if (bThrowOnError)
				{
					throw;
				}
				return false;
			}
		}

		public virtual void CloseComPort()
		{
			Stream stream = m_stream;
			m_stream = null;
			if (m_serialPort != null)
			{
				m_serialPort.Close();
				m_serialPort = null;
			}
			else if (stream != null)
			{
				stream.Dispose();
			}
		}

		/// <summary>
		/// Reads what has arrived, waiting at most the read timeout. Returns 0 when nothing came.
		/// </summary>
		public virtual int Read(byte[] buffer, int iOffset, int iCount)
		{
			try
			{
				return m_stream.Read(buffer, iOffset, iCount);
			}
			catch (TimeoutException)
			{
				return 0;
			}
		}

		public virtual void Write(byte[] buffer, int iOffset, int iCount)
		{
			m_stream.Write(buffer, iOffset, iCount);
			m_stream.Flush();
		}
	}
}
