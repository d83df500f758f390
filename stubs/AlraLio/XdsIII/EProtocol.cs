// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
namespace AlraLio.XdsIII
{
	/// <summary>
	/// The framing on a link. NONE: the bytes go out and come in as they are.
	/// </summary>
	public enum EProtocol
	{
		NONE
	}
}
