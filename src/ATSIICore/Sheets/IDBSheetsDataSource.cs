using System.Collections;
using System.Data.SqlClient;
using ATSIICore.Jobs;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Sheets stored in the database, each call inside the caller's transaction where one is given.
    /// </summary>
    public interface IDBSheetsDataSource : ISheetsDataSource, IOKSheetDataSource
    {
        int AddImportedOKSheet(SqlTransaction sqlTrans, IJobInfo jobInfo, bool bIsFront, Sheet sheet);
        void DeleteColorSpectralDataForOKSheet(SqlTransaction sqlTrans, IJobInfo jobInfo, IJobSheetSide sheetSide);
        /// <summary>
        /// A sheet is named either by its database ids or by job, side and sheet number.
        /// </summary>
        void DeleteSheet(SqlTransaction trans, int iJobID, int iSheetID);
        void DeleteSheet(SqlTransaction trans, IJobInfo jobInfo, IJobSheetSide sheetSide, int iSheetNumber);
        /// <summary>
        /// The overloads without a transaction take the side as a bool; those with one take an
        /// IJobSheetSide.
        /// </summary>
        int GetOKSheetID(IJobInfo jobInfo, bool bIsFront);
        int GetOKSheetID(SqlTransaction trans, IJobInfo jobInfo, IJobSheetSide sheetSide);
        bool IsOKSheetImported(IJobInfo jobInfo, bool bIsFront);
        bool IsOKSheetImported(SqlTransaction sqlTrans, IJobInfo jobInfo, IJobSheetSide sheetSide);
        void SetOKSheetNumber(SqlTransaction sqlTrans, IJobInfo jobInfo, IJobSheetSide sheetSide, int iOKSheetNumber, ArrayList sheets);
        void SetSheetMemoInDB(SqlTransaction sqlTransaction, int iSheetSideID, string sheetMemo, int sheetNumber);
        void SetSheetModeInDB(SqlTransaction sqlTrans, int iSheetSideID, ESheetState eSheetState, int iSheetNumber);
        void SetSheetModes(SqlTransaction trans, IJobInfo jobInfo, IJobSheetSide sheetSide, ArrayList sheets);
        void StoreOKSheetRefls(SqlTransaction sqlTrans, IJobInfo jobInfo, IJobSheetSide sheetSide, int iOKSheetNumber, Sheet okSheet);
        void UpdateSheetNumbers(SqlTransaction trans, IJobInfo jobInfo, bool bIsFront, int iSheetNumber);
    }
}
