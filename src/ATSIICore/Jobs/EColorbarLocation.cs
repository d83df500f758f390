namespace ATSIICore.Jobs
{
    /// <summary>
    /// Where on the sheet the colour bar is printed: at the gripper edge or at the trailing
    /// edge (the tail).
    /// </summary>
    public enum EColorbarLocation
    {
        COLORBAR_INVALID = -1,
        COLORBAR_GRIPPER,
        COLORBAR_TRAILING,
        COLORBAR_TAIL = COLORBAR_TRAILING
    }
}
