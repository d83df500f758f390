using ATSIICore.CapricornPaperInfo;

namespace ATSIICore
{
    /// <summary>
    /// Holds the paper information the instrument measured for the job's paper.
    /// </summary>
    public interface ICapricornPaperInfoContainer
    {
        bool IsCapricornPaperInfoAvailable();
        TCapricornPaperInfo GetCapricornPaperInfo();
        void SetCapricornPaperInfo(TCapricornPaperInfo paperInfo);
        void SetPaperReflsFromPaperMeasurement(double[] paperRefls);
    }
}
