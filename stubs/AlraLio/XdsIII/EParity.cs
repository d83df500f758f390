// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
namespace AlraLio.XdsIII
{
	/// <summary>
	/// Parity of a serial link; the values are those of System.IO.Ports.Parity.
	/// </summary>
	public enum EParity
	{
		NONE = 0
	}
}
