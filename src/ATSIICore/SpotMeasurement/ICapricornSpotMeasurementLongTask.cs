using AlraLio.ColorEnumerations.ColorStructs;
using GenericGUI;

namespace ATSIICore.SpotMeasurement
{
	/// <summary>
	/// A Capricorn spot measurement run under the wait dialog, and its result.
	/// </summary>
	public interface ICapricornSpotMeasurementLongTask : ILongTask
	{
		double[] GetSpotMeasurementReflectances();
		DENSITYSTRUCT GetMeasuredDensity();
		bool IsPolarizedDensity();
	}
}
