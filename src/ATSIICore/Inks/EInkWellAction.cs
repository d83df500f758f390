namespace ATSIICore.Inks
{
    /// <summary>
    /// What a change instruction does to an ink well; instructions sort by its value. No code
    /// names a member yet.
    /// </summary>
    public enum EInkWellAction
    {
    }
}
