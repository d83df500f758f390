// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
namespace AlraLio.XdsIII
{
	/// <summary>
	/// Stop bits of a serial link; the values are those of System.IO.Ports.StopBits.
	/// </summary>
	public enum EStopBits
	{
		ONE = 1
	}
}
