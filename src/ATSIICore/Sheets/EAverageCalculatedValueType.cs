namespace ATSIICore.Sheets
{
    /// <summary>
    /// Whether an averaged value carries one number (e.g. a density) or four.
    /// </summary>
    public enum EAverageCalculatedValueType
    {
        SINGLE_VALUE = 0,
        ACVSimpleValue = SINGLE_VALUE,
        MULTI_VALUE = 1
    }
}
