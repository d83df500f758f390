namespace ATSIICore
{
    /// <summary>
    /// The instrument's status light.
    /// </summary>
    public interface ILEDController
    {
        void SetCalibrationErrorState();
        void SetDefaultState();
    }
}
