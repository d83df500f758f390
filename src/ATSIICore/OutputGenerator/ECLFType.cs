namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Which values a CLF table holds: the measured ones or the reference (target) ones.
    /// </summary>
    public enum ECLFType
    {
        ACTUAL_VALUES = 0,
        REFERENCE_VALUES = 1
    }
}
