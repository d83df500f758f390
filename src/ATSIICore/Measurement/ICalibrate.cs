using System;
using AlraLio.Utility;

namespace ATSIICore.Measurement
{
    /// <summary>
    /// Calibrates the instrument.
    /// </summary>
    public interface ICalibrate
    {
        event GenericEventHandler CalibrationSucceeded;
        bool SetupCalibration();
        bool Calibrate();
        DateTime GetLastCalibratedTime();
    }
}
