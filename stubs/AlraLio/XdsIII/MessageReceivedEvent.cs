// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
namespace AlraLio.XdsIII
{
	/// <summary>
	/// A message that arrived on an instrument link.
	/// </summary>
	public class MessageReceivedEvent
	{
	}
}
