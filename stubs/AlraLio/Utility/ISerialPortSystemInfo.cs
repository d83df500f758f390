// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
namespace AlraLio.Utility
{
	/// <summary>
	/// The serial ports this computer has.
	/// </summary>
	public interface ISerialPortSystemInfo
	{
		string[] GetAvailableSerialPorts();
	}
}
