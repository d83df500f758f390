using System;

namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// A command failed when it did not go through or the instrument answered with an error code.
    /// </summary>
    public class SimpleResultErrorChecker : IErrorChecker
    {
        public bool HasError(SendResult result)
        {
            return result == null || !result.Success || result.ErrorCode != 0;
        }

        /// <summary>
        /// Null when the result is OK.
        /// </summary>
        public SimpleResultError GetError(SendResult result)
        {
            if (!HasError(result))
            {
                return null;
            }
            if (result == null)
            {
                return new SimpleResultError("No reply from the instrument.", "");
            }
            return new SimpleResultError(String.IsNullOrEmpty(result.Message) ? "The instrument did not answer." : result.Message,
                String.Format("Error code {0}", result.ErrorCode));
        }
    }
}
