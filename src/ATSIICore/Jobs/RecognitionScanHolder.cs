using System;
using ColorBar;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// Holds the recognition scan of a sheet side: the lock patch (its index in the colour bar and
    /// its x position), the colour bar alignment and the number of the sheet whose scan they
    /// were taken from. Recognition is set once all four are known.
    /// </summary>
    [Serializable]
    public class RecognitionScanHolder
    {
        private const uint NO_LOCK_PATCH_INDEX = uint.MaxValue;
        private const double NO_LOCK_PATCH_X_POSITION = -1.0;
        private const int NO_SHEET_NUMBER = int.MaxValue;

        private uint m_uiLockPatchIndex = NO_LOCK_PATCH_INDEX;
        private double m_dLockPatchXPosition = NO_LOCK_PATCH_X_POSITION;
        private EAlignment m_eAlignment = EAlignment.AutoAlignment;
        private int m_iRecognitionScanSheetNumber = NO_SHEET_NUMBER;

        public uint LockPatchIndex
        {
            get { return m_uiLockPatchIndex; }
        }

        public double LockPatchXPosition
        {
            get { return m_dLockPatchXPosition; }
        }

        public EAlignment Alignment
        {
            get { return m_eAlignment; }
        }

        public int RecognitionScanSheetNumber
        {
            get { return m_iRecognitionScanSheetNumber; }
        }

        public void SetLockPatchIndex(int iLockPatchIndex)
        {
            m_uiLockPatchIndex = (uint)iLockPatchIndex;
        }

        public void SetLockPatchXPosition(double dLockPatchXPosition)
        {
            m_dLockPatchXPosition = dLockPatchXPosition;
        }

        public void SetColorbarAlignment(EAlignment eAlignment)
        {
            m_eAlignment = eAlignment;
        }

        /// <summary>
        /// Lock patch, position and alignment are known and a sheet has been scanned with them.
        /// </summary>
        public bool IsRecognitionSet()
        {
            return m_uiLockPatchIndex != NO_LOCK_PATCH_INDEX
                && m_dLockPatchXPosition >= 0
                && m_eAlignment != EAlignment.AutoAlignment
                && m_iRecognitionScanSheetNumber != NO_SHEET_NUMBER;
        }

        /// <summary>
        /// Until recognition is set, the last sheet scanned is the recognition scan.
        /// </summary>
        public void OnSheetScanned(int iSheetNumber)
        {
            if (!IsRecognitionSet())
            {
                m_iRecognitionScanSheetNumber = iSheetNumber;
            }
        }

        /// <summary>
        /// Deleting the recognition sheet drops the recognition; deleting an earlier sheet moves
        /// its number down by one.
        /// </summary>
        public void OnSheetDeleted(int iSheetNumber)
        {
            if (iSheetNumber == m_iRecognitionScanSheetNumber)
            {
                m_uiLockPatchIndex = NO_LOCK_PATCH_INDEX;
                m_dLockPatchXPosition = NO_LOCK_PATCH_X_POSITION;
                m_iRecognitionScanSheetNumber = NO_SHEET_NUMBER;
            }
            else if (iSheetNumber < m_iRecognitionScanSheetNumber)
            {
                m_iRecognitionScanSheetNumber--;
            }
        }
    }
}
