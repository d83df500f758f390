using ColorBarEditor;
using AlraLio.Utility.DB;

namespace ColorBar
{
	/// <summary>
	/// Builds the colour bar sources of the template library and of a job, on the program's connection.
	/// </summary>
	public class ColorBarDataSourceFactory
	{
		public DBColorBarDataSource CreateCurrentColorBarDataSource(int iJobID)
		{
			return new DBCurrentColorBarDataSource(DataBaseConnectionSingleton.GetSqlConnection(), iJobID);
		}

		public virtual ColorBarDataSource CreateTemplateColorBarDataSource()
		{
			return new DBTemplateColorBarDataSource(DataBaseConnectionSingleton.GetSqlConnection());
		}
	}
}
