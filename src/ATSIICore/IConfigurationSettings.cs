namespace ATSIICore
{
    /// <summary>
    /// The features of the running edition, as the licence level decides them.
    /// </summary>
    public interface IConfigurationSettings
    {
        EApplicationMode GetApplicationMode();

        bool IsBelreroApplication();

        bool IsCapricornDevice();

        bool MeasurementAvailable();

        bool IsMIFEnabled();

        bool IsDensityOnly();

        bool IsG7Enabled();

        bool IsISOEnabled();
    }
}
