using AlraLio.Utility;
using ATSIICore.Calibration;

namespace ATSIICore.SpotMeasurement
{
    /// <summary>
    /// The station button as the spot measurement sees it: whether pushing it measures, and when
    /// that changes.
    /// </summary>
    public interface IReceiverSpotMeasurementStationButtonPushed : ISimpleStationButtonPushedEnabler
    {
        event GenericEventWithBoolHandler EnableStateChanged;
    }
}
