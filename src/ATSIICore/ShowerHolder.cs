using GenericGUI;

namespace ATSIICore
{
	/// <summary>
	/// Holds the program's wait-dialog shower for the instrument classes that show dialogs.
	/// </summary>
	public class ShowerHolder : IShowerHolder
	{
		private readonly ShowerWaitDialog m_shower;

		public ShowerHolder(ShowerWaitDialog shower)
		{
			m_shower = shower;
		}

		public ShowerWaitDialog Shower
		{
			get { return m_shower; }
		}
	}
}
