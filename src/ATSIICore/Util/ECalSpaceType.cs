namespace ATSIICore.Util
{
    /// <summary>
    /// The measurement standard the Capricorn instrument is calibrated to, stored in ATSIIInst.ini
    /// as its number; ALRALIO08 is 0, what a missing setting reads as.
    /// </summary>
    public enum ECalSpaceType
    {
        ALRALIO08 = 0,
    }
}
