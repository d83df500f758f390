using AlraLio.Utility.DB;

namespace ATSIICore.Notes
{
	/// <summary>
	/// Builds the notes sources of the template library and of a job, on the program's connection.
	/// </summary>
	public class NotesDataSourceFactory
	{
		public NotesDataSource CreateCurrentNotesDataSource(int iJobID)
		{
			return new DBNotesDataSource(DataBaseConnectionSingleton.GetSqlConnection(), iJobID);
		}

		public virtual NotesDataSource CreateTemplateNotesDataSource()
		{
			return new DBNotesDataSource(DataBaseConnectionSingleton.GetSqlConnection(), -1);
		}
	}
}
