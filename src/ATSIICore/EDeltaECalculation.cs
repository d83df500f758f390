namespace ATSIICore
{
    /// <summary>
    /// The delta-E formula a job or target uses (stored as its integer value).
    /// </summary>
    public enum EDeltaECalculation
    {
        DELTA_E_NOT_SPECIFIED = -1,
        LABCH = 0,
        CIE_94 = 1,
        CMC = 2,
        CIE_2000 = 3
    }
}
