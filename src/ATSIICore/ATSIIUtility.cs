using ATSIICore.Jobs;
using ATSIICore.Sheets;

namespace ATSIICore
{
    /// <summary>
    /// Small lookups shared by the database classes.
    /// </summary>
    public static class ATSIIUtility
    {
        /// <summary>
        /// The database ID of the job's front or back sheet side.
        /// </summary>
        public static int GetCurrentSheetSideID(IJobInfo jobInfo, bool bIsFront)
        {
            return jobInfo.GetSheetSideIDs()[bIsFront ? 0 : 1];
        }

        /// <summary>
        /// The database ID of the sheet side the job is on now.
        /// </summary>
        public static int GetCurrentSheetSideID(IJobInfo jobInfo, IJobSheetSide jobSheetSide)
        {
            return GetCurrentSheetSideID(jobInfo, jobSheetSide.IsSheetFront());
        }
    }
}
