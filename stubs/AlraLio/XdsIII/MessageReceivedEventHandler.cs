// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
namespace AlraLio.XdsIII
{
	/// <summary>
	/// Called with each message that arrives on an instrument link.
	/// </summary>
	public delegate void MessageReceivedEventHandler(MessageReceivedEvent evt);
}
