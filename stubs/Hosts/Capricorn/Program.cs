// Stand-in for the Capricorn scanning instrument, which can't be had: a TCP server on 127.0.0.1
// answering the commands that src/ATSIICore/Driver/Commands/CapricornCommand.cs encodes, with
// measurements from a file.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CapricornInstrument
{
	/// <summary>
	/// mono CapricornInstrument.exe PORT READINGS [CALCHECK.xml]
	///
	/// Listens on 127.0.0.1:PORT, one host at a time. A command is a two-letter ASCII code and its
	/// binary arguments; the reply is one status byte (0 for success, else an error code) and the
	/// data. A spot or paper measurement measures the sample in READINGS, read anew each time: a file
	/// of lines of 31 reflectances in percent (400 to 700 nm), the first without filter, the second
	/// polarized (missing: the first again), and a line of 4 densities V C M Y (missing: zeros). The
	/// calibration check sends the XML file CALCHECK (missing: a one-patch report). Each line on
	/// standard input pushes the station button; the end of standard input ends the program.
	/// Standard output reports "ready" and each command.
	/// </summary>
	public static class Program
	{
		private static string s_strReadingsFile;
		private static string s_strCalCheckFile;
		private static long s_lLastCalibrationTicks = DateTime.Now.AddDays(-2).Ticks;
		private static NetworkStream s_toHost;
		private static readonly object s_lock = new object();

		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: CapricornInstrument.exe PORT READINGS [CALCHECK.xml]");
				return 2;
			}
			s_strReadingsFile = args[1];
			s_strCalCheckFile = args.Length > 2 ? args[2] : null;
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0], CultureInfo.InvariantCulture));
			listener.Start();
			Thread acceptThread = new Thread(() => Serve(listener));
			acceptThread.IsBackground = true;
			acceptThread.Start();
			Console.WriteLine("ready");
			Console.Out.Flush();
			while (Console.In.ReadLine() != null)
			{
				Send(new byte[] { 0xFF, (byte)'S', (byte)'B' });
				Report("station button");
			}
			listener.Stop();
			return 0;
		}

		private static void Serve(TcpListener listener)
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				client.NoDelay = true;
				lock (s_lock)
				{
					s_toHost = client.GetStream();
				}
				Report("connected");
				byte[] buffer = new byte[4096];
				try
				{
					int iCount;
					while ((iCount = client.GetStream().Read(buffer, 0, buffer.Length)) > 0)
					{
						Send(Answer(buffer.Take(iCount).ToArray()));
					}
				}
				catch (Exception)
				{
				}
				client.Close();
				Report("disconnected");
			}
		}

		private static void Send(byte[] data)
		{
			lock (s_lock)
			{
				if (s_toHost != null)
				{
					try
					{
						s_toHost.Write(data, 0, data.Length);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private static void Report(string strLine)
		{
			Console.WriteLine(strLine);
			Console.Out.Flush();
		}

		private static byte[] Answer(byte[] command)
		{
			string strCode = command.Length >= 2 ? Encoding.ASCII.GetString(command, 0, 2) : "";
			byte[] arguments = command.Skip(2).ToArray();
			Report(strCode);
			try
			{
				switch (strCode)
				{
					case "CF": case "TS": case "DE": case "SE": case "SD": case "KA": case "L0": case "L1":
						return Reply("");
					case "OT":
						return Reply("1");
					case "OP":
						return Reply("2");
					case "IT":
						return Reply("2");
					case "ST":
						return Reply("00000000");
					case "TL":
						return Reply("500.0");
					case "CA":
						s_lLastCalibrationTicks = BitConverter.ToInt64(arguments, 0);
						return Reply("");
					case "LC":
						return Reply(BitConverter.GetBytes(s_lLastCalibrationTicks));
					case "SM":
						return Reply(SpotMeasurement());
					case "MP":
						return Reply(PaperMeasurement());
					case "CC":
						return Reply(s_strCalCheckFile != null ? File.ReadAllText(s_strCalCheckFile) : DEFAULT_CALIBRATION_CHECK);
				}
				return Error(1, "Unknown command " + strCode);
			}
			catch (Exception ex)
			{
				return Error(2, ex.Message);
			}
		}

		private static byte[] Reply(string strData)
		{
			return Reply(Encoding.ASCII.GetBytes(strData));
		}

		private static byte[] Reply(byte[] data)
		{
			return new byte[] { 0 }.Concat(data).ToArray();
		}

		private static byte[] Error(byte byCode, string strMessage)
		{
			return new byte[] { byCode }.Concat(Encoding.ASCII.GetBytes(strMessage)).ToArray();
		}

		/// <summary>
		/// The readings file: the reflectances in percent, the polarized ones, the densities.
		/// </summary>
		private static void ReadSample(out double[] refls, out double[] polarizedRefls, out double[] densities)
		{
			double[][] lines = File.ReadAllLines(s_strReadingsFile)
				.Select(l => l.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
				.Where(f => f.Length > 0)
				.Select(f => f.Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
			double[][] spectra = lines.Where(l => l.Length == 31).ToArray();
			refls = spectra[0];
			polarizedRefls = spectra.Length > 1 ? spectra[1] : spectra[0];
			densities = lines.FirstOrDefault(l => l.Length == 4) ?? new double[4];
		}

		/// <summary>
		/// Reflectances, polarized reflectances, density, polarized density (9 doubles each: V C M Y
		/// and five zeros), position: little-endian doubles, 648 bytes.
		/// </summary>
		private static byte[] SpotMeasurement()
		{
			ReadSample(out double[] refls, out double[] polarizedRefls, out double[] densities);
			double[] density = densities.Concat(new double[5]).ToArray();
			return ToBytes(refls.Concat(polarizedRefls).Concat(density).Concat(density).Concat(new double[] { 0 }));
		}

		/// <summary>
		/// UV-included and polarized reflectances, their densities, and the paper information (the
		/// reflectances, 13 narrowband LED, 3 wideband LED, 16 and 16 pixel readings): 1272 bytes.
		/// </summary>
		private static byte[] PaperMeasurement()
		{
			ReadSample(out double[] refls, out double[] polarizedRefls, out double[] densities);
			double[] density = densities.Concat(new double[5]).ToArray();
			double[] leds = Enumerable.Range(0, 13).Select(i => refls[Math.Min(30, i * 5 / 2)]).ToArray();
			double[] pixels = Enumerable.Range(0, 16).Select(i => refls[i * 2]).ToArray();
			return ToBytes(refls.Concat(polarizedRefls).Concat(density).Concat(density)
				.Concat(refls).Concat(leds).Concat(new[] { refls[25], refls[15], refls[5] }).Concat(pixels).Concat(pixels));
		}

		private static byte[] ToBytes(System.Collections.Generic.IEnumerable<double> values)
		{
			return values.SelectMany(BitConverter.GetBytes).ToArray();
		}

		private const string DEFAULT_CALIBRATION_CHECK = "<CalibrationCheck ApertureSize=\"Small\"><Patch number=\"0\"><Value Type=\"L\"><Target>16.439041</Target><Sample>14.032239</Sample></Value><Value Type=\"a\"><Target>1.378995</Target><Sample>1.286730</Sample></Value><Value Type=\"b\"><Target>1.378514</Target><Sample>1.401851</Sample></Value><Value Type=\"DensityE\"><Target>1.654086</Target><Sample>1.754527</Sample></Value><Value Type=\"DensityT\"><Target>1.654086</Target><Sample>1.754527</Sample></Value><DeltaECMC2000>1.589859</DeltaECMC2000><DeltaDensityE>0.100441</DeltaDensityE><DeltaDensityT>0.100441</DeltaDensityT></Patch></CalibrationCheck>";
	}
}
