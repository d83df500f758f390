namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// Has no members, so implementing it adds nothing to a type.
    /// </summary>
    public interface ICapricornColorDataHelper
    {
    }
}
