using AlraLio.Utility.DB;

namespace PressLibrary.Data
{
	/// <summary>
	/// Builds the press sources of the template library and of a job, on the program's connection.
	/// </summary>
	public class PressDataSourceFactory
	{
		public DBPressDataSource CreateCurrentPressDataSource(int iJobID)
		{
			return new DBPressDataSource(DataBaseConnectionSingleton.GetSqlConnection(), iJobID);
		}

		public virtual PressDataSource CreateTemplatePressDataSource()
		{
			return new DBPressDataSource(DataBaseConnectionSingleton.GetSqlConnection(), -1);
		}
	}
}
