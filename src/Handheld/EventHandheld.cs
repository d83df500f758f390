namespace Handheld
{
	/// <summary>
	/// A handheld measurement, as the handheld devices broadcast it to their listeners.
	/// </summary>
	public class EventHandheld
	{
		private readonly HandheldData m_data;

		public EventHandheld(HandheldData data)
		{
			m_data = data;
		}

		public HandheldData Data
		{
			get { return m_data; }
		}
	}
}
