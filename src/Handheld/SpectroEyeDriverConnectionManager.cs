/*
 * Opens a SpectroEye serial link at fixed settings (9600 baud, 8 data bits, no parity, one stop
 * bit, no protocol) and hands out a single driver over that connection. Connect must succeed
 * before the driver's Initialize can exchange commands with the instrument.
 */
using System;
using System.Text;
using ATSIICore;
using AlraLio.Utility;
using AlraLio.XdsIII;

namespace Handheld
{
	public class SpectroEyeDriverConnectionManager : IDisposable
	{
		private InstrumentConnection m_connection;
        private SpectroEyeDriver m_spectroEyeDriver;

		public SpectroEyeDriverConnectionManager(InstrumentConnection connection)
		{
			m_connection = connection;
		}

		/// <summary>
		/// Proxy constructor
		/// </summary>
		protected SpectroEyeDriverConnectionManager()
		{
		}

		public virtual void Connect(string strPort)
		{
			// Setting up the serial connection and opening it are separate steps, and each is
			// checked; a false result from either becomes an ApplicationException naming the port.
			bool bSuccessful = m_connection.CreateXdsSerialConnection(
				strPort,
				9600,
				EParity.NONE,
				8,
				EStopBits.ONE,
				false, 
				EProtocol.NONE);
			if (!bSuccessful)
			{
				throw new ApplicationException(String.Format(
					ResourceBundleATSIICore.GetResourceBundle().GetString(
						"Failed to connect to SpectroEye on port {0}."), strPort));
			}

			//Using CreateXdsSerialConnection() doesn't actually connect - It's a different function to do that, so call it!
			bSuccessful = m_connection.Connect();
			if (!bSuccessful)
			{
				throw new ApplicationException(String.Format(
					ResourceBundleATSIICore.GetResourceBundle().GetString(
						"Failed to connect to SpectroEye on port {0}."), strPort));
			}
		}

		public virtual bool Disconnect()
		{
			return m_connection.Disconnect();
		}

		public virtual SpectroEyeDriver GetSpectroEyeDriver()
		{
			// The driver is created on first request; later calls return the same instance, so
			// handlers added to it stay attached.
			if(m_spectroEyeDriver == null)
			{
				m_spectroEyeDriver = new SpectroEyeDriver(m_connection);
			}
			return m_spectroEyeDriver;
		}

		public virtual void Dispose()
		{
			// Only the connection is disposed here; the driver is not touched.
			m_connection.Dispose();
		}
	}
}
