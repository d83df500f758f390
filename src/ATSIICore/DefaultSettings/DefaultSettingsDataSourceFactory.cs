namespace ATSIICore.DefaultSettings
{
	/// <summary>
	/// Builds the default settings source the program uses.
	/// </summary>
	public class DefaultSettingsDataSourceFactory
	{
		public IDefaultSettingsDataSource CreateDefaultSettingsDataSource()
		{
			return new DBDefaultSettingsDataSource();
		}
	}
}
