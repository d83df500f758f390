// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
namespace AlraLio.XdsIII
{
	/// <summary>
	/// The kind of message sent. A link without a protocol (EProtocol.NONE) sends the bytes as they
	/// are, whatever the kind.
	/// </summary>
	public enum EIcpMessageType
	{
		Data,
		MSG_ICP_ECHO
	}
}
