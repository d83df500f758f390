using System.Collections;
using System.Data.SqlClient;

namespace ATSIICore.Targets
{
	/// <summary>
	/// A library of targets (a target colour with its tolerances), by target and library name.
	/// </summary>
	public interface ITargetDataSource
	{
		Target LoadTarget(string strTargetName, string strTargetLibraryName, SqlTransaction sqlTrans);
		Target LoadTarget(string strTargetName, string strTargetLibraryName);
		void StoreTarget(Target target);
		void StoreTarget(Target target, SqlTransaction sqlTrans);
		void RemoveTarget(string strTargetName, string strTargetLibraryName);
		ArrayList ListInkTargetNames(string strTargetLibraryName);
		ArrayList ListTargetNames(string strTargetLibraryName);
		ArrayList ListTargetLibraryNames();
	}
}
