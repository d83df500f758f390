// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had; written from this
// project's calls.
namespace AlraLio.XdsIII
{
	/// <summary>
	/// A message that arrived on an instrument link, as its bytes.
	/// </summary>
	public class EventByteData : MessageReceivedEvent
	{
		private readonly byte[] m_data;

		public EventByteData(byte[] data)
		{
			m_data = data;
		}

		public byte[] Data
		{
			get { return m_data; }
		}
	}
}
