using System;
using ATSIICore.Jobs;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// What an OK sheet changes for the side the job is on: while the side has one, its new sheets
    /// are production sheets; once its OK sheet is deleted, they are make-ready sheets again. The
    /// side's stored mode (sp_SetCurrentMode) follows, so a job opened again starts in it.
    /// </summary>
    public class OkSheetBusinessLogic : IOkSheetBusinessLogic
    {
        private readonly SheetStateController m_sheetStateController;
        private readonly DBSheetsDataSource m_sheetsDataSource;
        private readonly IJobInfo m_jobInfo;
        private readonly IJobSheetSide m_jobSheetSide;

        public OkSheetBusinessLogic(SheetStateController sheetStateController, SheetsDataSourceFactory sheetsDataSourceFactory,
                                    IJobInfo jobInfo, IJobSheetSide jobSheetSide)
        {
            if (sheetStateController == null)
            {
                throw new ArgumentNullException("sheetStateController");
            }
            if (sheetsDataSourceFactory == null)
            {
                throw new ArgumentNullException("sheetsDataSourceFactory");
            }
            m_sheetStateController = sheetStateController;
            m_sheetsDataSource = (DBSheetsDataSource)sheetsDataSourceFactory.CreateDBSheetsDataSource();
            m_jobInfo = jobInfo;
            m_jobSheetSide = jobSheetSide;
        }

        /// <summary>
        /// The state controller has already made new sheets production sheets; the stored mode follows.
        /// </summary>
        public void SetCurrentSheetAsOKSheet()
        {
            m_sheetsDataSource.UpdateIsMakeReadyMode(m_jobInfo, false, m_jobSheetSide);
        }

        public void OKSheetDeleted()
        {
            m_sheetStateController.SetCurrentModeAsMakeReady();
            m_sheetsDataSource.UpdateIsMakeReadyMode(m_jobInfo, true, m_jobSheetSide);
        }
    }
}
