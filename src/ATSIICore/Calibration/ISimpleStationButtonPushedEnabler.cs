using AlraLio.Utility;

namespace ATSIICore.Calibration
{
	/// <summary>
	/// The instrument station's button: its listeners, and whether a push takes a measurement.
	/// </summary>
	public interface ISimpleStationButtonPushedEnabler
	{
		void AddStationButtonListener(GenericEventHandler listener);
		void SetEnableStationButtonPushedForMeasurement(bool bEnable);
	}
}
