namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// Has the user measure the paper.
    /// </summary>
    public interface IMeasureCapricornPaperInfoLauncher
    {
        void Launch();
    }
}
