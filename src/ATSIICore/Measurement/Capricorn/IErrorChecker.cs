namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// Tells whether a command failed, and how.
    /// </summary>
    public interface IErrorChecker
    {
        bool HasError(SendResult result);
        SimpleResultError GetError(SendResult result);
    }
}
