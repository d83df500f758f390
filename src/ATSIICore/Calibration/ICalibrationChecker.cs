namespace ATSIICore.Calibration
{
	/// <summary>
	/// Checks, before a measurement, that the instrument's calibration is still good.
	/// </summary>
	public interface ICalibrationChecker
	{
		bool CheckForCalibration();
	}
}
