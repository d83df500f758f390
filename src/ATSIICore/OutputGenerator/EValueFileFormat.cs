namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// The kind of value file: the scan's SVF, or one of the TVF target and setup files.
    /// </summary>
    public enum EValueFileFormat
    {
        SVF = 0,
        TVFSetup = 1,
        TVFTarget = 2,
        TVFRetarget1 = 3,
        TVFRetarget2 = 4,
        TVFRetarget3 = 5
    }
}
