// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
using System;
using System.Globalization;
using System.Text;
using Handheld;

namespace AlraLio.XdsIII
{
	/// <summary>
	/// A 5XX handheld on a serial port (9600 baud, 8-N-1), in the plain format:
	/// - a reading is one line of 31 reflectances in percent, 400 to 700 nm in 10 nm steps, parted by
	///   spaces, tabs, commas or semicolons, with a decimal point (ParseCommandResponse reads it; the
	///   VIRTUAL device's replay files hold the same lines);
	/// - the host sends the commands "ID" (is a 5XX there) and "CAL" (calibrate), each a line; the
	///   instrument answers "OK" or "ERR code".
	/// The instrument sends a reading line when its button is pressed.
	/// </summary>
	public class InstrumentHandheld5XX : InstrumentHandheld
	{
		public const int REFLECTANCE_COUNT = 31;

		private static readonly char[] SEPARATORS = { ' ', '\t', ',', ';', '\r', '\n' };

		private readonly bool m_bIsSerial;
		private double[] m_darrLastReading;

		/// <param name="bIsSerial">True: the handheld is on a serial port of this computer; false:
		/// it is cabled to the instrument.</param>
		public InstrumentHandheld5XX(bool bIsSerial)
		{
			m_bIsSerial = bIsSerial;
		}

		/// <summary>
		/// The reflectances of a reading line, or null when it is not one (a read error).
		/// </summary>
		public static double[] ParseCommandResponse(byte[] byResponse)
		{
			if (byResponse == null)
			{
				return null;
			}
			string[] parts = Encoding.ASCII.GetString(byResponse).Split(SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != REFLECTANCE_COUNT)
			{
				return null;
			}
			double[] refls = new double[REFLECTANCE_COUNT];
			for (int i = 0; i < REFLECTANCE_COUNT; i++)
			{
				if (!Double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out refls[i]))
				{
					return null;
				}
			}
			return refls;
		}

		/// <exception cref="InstrumentConnectionException">When the port can't be opened or no 5XX answers on it.</exception>
		public override void ConnectAndInit(string strPort)
		{
			if (!m_bIsSerial)
			{
				// This library's stand-in links handhelds on serial ports only.
				throw new InstrumentConnectionException(String.Format("No handheld link through instrument {0}.", strPort));
			}
			if (!m_connection.CreateXdsSerialConnection(strPort, 9600, EParity.NONE, 8, EStopBits.ONE, false, EProtocol.NONE) ||
				!m_connection.Connect())
			{
				throw new InstrumentConnectionException(String.Format("Could not open handheld port {0}.", strPort));
			}
			try
			{
				CheckReply(SendCommand("ID"));
			}
			catch (Exception)
			{
				m_connection.Disconnect();
				throw;
			}
		}

		/// <exception cref="InstrumentCommandException">When the instrument refuses.</exception>
		public override void Calibrate()
		{
			CheckReply(SendCommand("CAL"));
		}

		public override bool IsHandheldMessage(MessageReceivedEvent evt)
		{
			EventByteData data = evt as EventByteData;
			return data != null && ParseCommandResponse(data.Data) != null;
		}

		public override double[] GetReflectanceData()
		{
			return m_darrLastReading;
		}

		protected override bool IsReply(string strLine)
		{
			return strLine.StartsWith("OK") || strLine.StartsWith("ERR");
		}

		protected override void OnLineReceived(string strLine)
		{
			double[] refls = ParseCommandResponse(Encoding.ASCII.GetBytes(strLine));
			if (refls != null)
			{
				m_darrLastReading = refls;
			}
		}

		private static void CheckReply(string strReply)
		{
			if (strReply.StartsWith("ERR"))
			{
				int iErrorCode;
				Int32.TryParse(strReply.Substring(3).Trim(), out iErrorCode);
				throw new InstrumentCommandException("The handheld refused the command", iErrorCode);
			}
		}
	}
}
