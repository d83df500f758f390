// Stand-in for the handheld instruments, which can't be had: a SpectroEye (the protocol that
// src/Handheld/SpectroEyeDriver.cs speaks) or a 5XX (the plain format of the AlraLio.XdsIII
// stand-in), on a pseudo-terminal that Debian socat makes, with readings from a file.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace HandheldDevice
{
	/// <summary>
	/// mono HandheldDevice.exe PORT READINGS [spectroeye|5xx]
	///
	/// socat makes a pseudo-terminal and links it at PORT (e.g. /dev/ttyACMhh0, which Mono lists among
	/// the serial ports); the handheld port setting names it. Each line on standard input presses the
	/// instrument's button: it measures the sample in READINGS, a file of lines of 31 reflectances in
	/// percent (400 to 700 nm), the first without filter, the second polarized, the third D65 (a
	/// missing line repeats the first), read anew at each measurement. The SpectroEye measures with
	/// the filter the host set and keeps the measurement until the host asks for it; the 5XX sends
	/// the first line at once. The end of standard input ends the program. Standard output reports
	/// "ready", and each measurement and calibration.
	/// </summary>
	public static class Program
	{
		private static readonly object s_lock = new object();
		private static string s_strReadingsFile;
		private static bool s_bSpectroEye;
		private static Stream s_toHost;

		// SpectroEye state: the filter set by the host (1 none, 2 polarized, 3 D65), the last
		// measurement and its filter, and whether a measurement waits to be queried.
		private static int s_iFilter = 1;
		private static double[] s_darrMeasurement;
		private static int s_iMeasurementFilter;
		private static bool s_bHasMeasurement;

		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: mono HandheldDevice.exe PORT READINGS [spectroeye|5xx]");
				return 2;
			}
			string strPort = args[0];
			s_strReadingsFile = args[1];
			s_bSpectroEye = args.Length < 3 || args[2].ToLowerInvariant() != "5xx";

			ProcessStartInfo info = new ProcessStartInfo("socat",
				"pty,raw,echo=0,vmin=0,vtime=1,link=" + strPort + " STDIO");
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			Process socat = Process.Start(info);
			s_toHost = socat.StandardInput.BaseStream;
			for (int i = 0; i < 100 && !File.Exists(strPort); i++)
			{
				Thread.Sleep(50);
			}
			// Held open, so that the terminal stays when the host closes its end and opens it again.
			FileStream hold = new FileStream(strPort, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
			Thread reader = new Thread(delegate() { ReadHost(socat.StandardOutput.BaseStream); });
			reader.IsBackground = true;
			reader.Start();
			Console.WriteLine("ready " + strPort + (s_bSpectroEye ? " spectroeye" : " 5xx"));

			while (Console.ReadLine() != null)
			{
				PressButton();
			}
			hold.Dispose();
			// The end of its input ends socat, which then removes the link.
			socat.StandardInput.Close();
			if (!socat.WaitForExit(3000))
			{
				socat.Kill();
			}
			return 0;
		}

		private static void PressButton()
		{
			lock (s_lock)
			{
				if (s_bSpectroEye)
				{
					Measure();
				}
				else
				{
					Send(Format(ReadSample(1), 1.0) + "\r\n");
				}
				Console.WriteLine("measured");
			}
		}

		/// <summary>
		/// Takes the host's commands, one a line; bytes outside a line (0xFF prods, XON, XOFF) drop.
		/// </summary>
		private static void ReadHost(Stream fromHost)
		{
			StringBuilder sbLine = new StringBuilder();
			int iByte;
			while ((iByte = fromHost.ReadByte()) >= 0)
			{
				if (iByte == '\n')
				{
					string strCommand = sbLine.ToString().Trim().TrimStart(';').Trim();
					sbLine.Length = 0;
					lock (s_lock)
					{
						string strReply = s_bSpectroEye ? SpectroEyeCommand(strCommand) : Command5XX(strCommand);
						if (strReply != null)
						{
							Send(strReply + "\r\n");
						}
					}
				}
				else if (iByte >= ' ' && iByte < 0x7F)
				{
					sbLine.Append((char)iByte);
				}
			}
		}

		private static string Command5XX(string strCommand)
		{
			switch (strCommand)
			{
				case "ID":
					return "OK";
				case "CAL":
					Console.WriteLine("calibrated");
					return "OK";
				default:
					return "ERR 1";
			}
		}

		/// <summary>
		/// A reply: ":", the reply code, then its fields, parted by single spaces.
		/// </summary>
		private static string SpectroEyeCommand(string strCommand)
		{
			string[] parts = strCommand.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (parts.Length == 0 ? "" : parts[0])
			{
				case "0":
					// Parameters: the baud rate.
					return ": 11 9600";
				case "43":
					// Target id 128; the technology type (6, SpectroEye) at index 4.
					return ": 49 128 0 6 0 0 0";
				case "7":
					// Whether a measurement was taken since the last query; the query clears it.
					string strReply = ": 18 " + (s_bHasMeasurement ? "1" : "0");
					s_bHasMeasurement = false;
					return strReply;
				case "178":
					s_iFilter = parts.Length > 1 ? Int32.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
					return ": 31";
				case "32":
					Measure();
					return ": 37";
				case "184":
					// Four parameters, 31 reflectances (fractions), the filter and three parameters;
					// filter 0 before any measurement.
					return ": 185 9 0 0 0 " + Format(s_darrMeasurement ?? new double[31], 100.0) + " " + s_iMeasurementFilter + " 0 0 0";
				default:
					return null;
			}
		}

		private static void Measure()
		{
			s_darrMeasurement = ReadSample(s_iFilter);
			s_iMeasurementFilter = s_iFilter;
			s_bHasMeasurement = true;
		}

		/// <summary>
		/// The reflectances for a filter (1, 2, 3) from the readings file.
		/// </summary>
		private static double[] ReadSample(int iFilter)
		{
			string[] lines = Array.FindAll(File.ReadAllLines(s_strReadingsFile), l => l.Trim().Length > 0);
			string strLine = lines.Length >= iFilter ? lines[iFilter - 1] : lines[0];
			string[] values = strLine.Split(new char[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
			return Array.ConvertAll(values, v => Double.Parse(v, CultureInfo.InvariantCulture));
		}

		private static string Format(double[] values, double dDivisor)
		{
			return String.Join(" ", Array.ConvertAll(values, v => (v / dDivisor).ToString("R", CultureInfo.InvariantCulture)));
		}

		private static void Send(string strText)
		{
			byte[] data = Encoding.ASCII.GetBytes(strText);
			try
			{
				s_toHost.Write(data, 0, data.Length);
				s_toHost.Flush();
			}
			catch (Exception)
			{
				// socat has ended: the program is ending.
			}
		}
	}
}
