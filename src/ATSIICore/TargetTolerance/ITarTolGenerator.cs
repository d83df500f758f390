using System.Data.SqlClient;
using ATSIICore.Targets;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// Gives the colours a job's colour bar patches need, with their targets and tolerances, to
	/// DBTarTolsUploader: from the template library for a new job, from the earlier job for a
	/// job run again.
	/// </summary>
	public interface ITarTolGenerator
	{
		/// <summary>
		/// Stores the patch colour with the new job and returns its colour ID.
		/// </summary>
		int StoreTargetColor(TargetColor tc, SqlTransaction trans);

		TarTolData GenerateTarTol(TargetColor tc, EAttributeType eAttributeType, TargetColor paperTc, SqlTransaction trans);
	}
}
