using System;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Tells listeners that a sheet's measurement is complete and its values calculated, with the
    /// sheet's printed zone range.
    /// </summary>
    [Serializable]
    public class MeasurementCompleteBroadcaster
    {
        public delegate void MeasurementCompletePostCalculationDelegate(int iMinPrintedZone, int iMaxPrintedZone);

        [field: NonSerialized]
        public event MeasurementCompletePostCalculationDelegate eBroadcastMeasurementCompletePostCalculation;

        public void OnMeasurementComplete(int iMinPrintedZone, int iMaxPrintedZone)
        {
            MeasurementCompletePostCalculationDelegate handlers = eBroadcastMeasurementCompletePostCalculation;
            if (handlers != null)
            {
                handlers(iMinPrintedZone, iMaxPrintedZone);
            }
        }
    }
}
