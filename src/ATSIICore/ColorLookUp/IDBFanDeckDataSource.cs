using System.Data.SqlClient;

namespace ATSIICore.ColorLookUp
{
	/// <summary>
	/// A fan deck read from the database, also inside the caller's transaction.
	/// </summary>
	public interface IDBFanDeckDataSource : IFanDeckDataSource
	{
		ColorKeyColorDataItem[] GetFanDeck(string strLibraryName, SqlTransaction trans);
	}
}
