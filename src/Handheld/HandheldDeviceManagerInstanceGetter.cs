namespace Handheld
{
	/// <summary>
	/// Gets the Handheld device manager instance
	/// Used to facilitate unit testing
	/// </summary>
	public class HandheldDeviceManagerInstanceGetter
	{
		/// <summary>
		/// Virtual so tests can substitute a manager for the singleton.
		/// </summary>
		public virtual IHandheldDeviceManager GetInstance()
		{
            return HandheldDeviceManager.GetInstance();
		}
	}

}
