// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System;
using System.IO.Ports;

namespace AlraLio.Utility
{
	/// <summary>
	/// The serial ports the system reports (COM1... on Windows, /dev/ttyS*, /dev/ttyUSB*... under
	/// Mono on Linux), sorted by name.
	/// </summary>
	public class SerialPortSystemInfo : ISerialPortSystemInfo
	{
		public virtual string[] GetAvailableSerialPorts()
		{
			string[] ports = SerialPort.GetPortNames();
			Array.Sort(ports, StringComparer.Ordinal);
			return ports;
		}
	}
}
