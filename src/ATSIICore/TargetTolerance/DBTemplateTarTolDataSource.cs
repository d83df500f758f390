using System.Data.SqlClient;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// Targets and tolerances of the template colour library.
	/// </summary>
	public class DBTemplateTarTolDataSource : DBTarTolDataSource
	{
		internal DBTemplateTarTolDataSource(SqlConnection connection)
			: base(connection)
		{
		}

		protected override string GetStoredProcedureType()
		{
			return "Template";
		}
	}
}
