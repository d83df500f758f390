using System;
using System.Data.SqlClient;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Report
{
    /// <summary>
    /// Reads the target of a sheet report row: the OK sheet's value where the patch is retargeted
    /// to the OK sheet (a retarget candidate whose ink well is selected for make-OK and that has an
    /// OK target), otherwise the job's target. NaN when the chosen column is null.
    /// </summary>
    public class ReportDBHelper
    {
        private readonly RetargetContext m_retargetContext;

        public ReportDBHelper(RetargetContext retargetContext)
        {
            m_retargetContext = retargetContext;
        }

        public double GetTarget(SqlDataReader reader, int iOkTargetOrdinal, int iTargetOrdinal, int iColorTypeOrdinal, int iIsSelectedForMakeOKOrdinal)
        {
            bool bRetargeted = !reader.IsDBNull(iOkTargetOrdinal)
                && !reader.IsDBNull(iIsSelectedForMakeOKOrdinal) && Convert.ToBoolean(reader.GetValue(iIsSelectedForMakeOKOrdinal))
                && m_retargetContext.IsRetargetCandidate((ColorBar.EPatchType)Convert.ToInt32(reader.GetValue(iColorTypeOrdinal)));
            int iOrdinal = bRetargeted ? iOkTargetOrdinal : iTargetOrdinal;
            return reader.IsDBNull(iOrdinal) ? Double.NaN : Convert.ToDouble(reader.GetValue(iOrdinal));
        }
    }
}
