namespace ATSIICore
{
    /// <summary>
    /// The colour space in which a job describes colour differences in words.
    /// </summary>
    public enum EVerbalColorType
    {
        LCH
    }
}
