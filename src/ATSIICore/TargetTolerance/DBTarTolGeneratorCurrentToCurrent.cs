using AlraLio.ColorEnumerations;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// For a job run again: a patch colour takes the target and tolerances it had in the earlier
	/// job, and the defaults where that job had none.
	/// </summary>
	public class DBTarTolGeneratorCurrentToCurrent : DBTarTolGeneratorTemplateToCurrent
	{
		public DBTarTolGeneratorCurrentToCurrent(int iNewJobID, int iOldJobID, EDensityStatus eDensityStatus, EIllumObs eIllumObs, double dCompensationFactorForDotGain)
			: base(iNewJobID, new TarTolDataSourceFactory().CreateCurrentTarTolDataSource(iOldJobID), eDensityStatus, eIllumObs, dCompensationFactorForDotGain)
		{
		}
	}
}
