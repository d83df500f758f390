using System;
using ATSIICore.ColorLibrary;
using ATSIICore.Inks;

namespace ATSIICore
{
    /// <summary> 
    /// This class keeps track of which InkWells AND keys have been disabled for use in a job.
    /// </summary>
    [Serializable]
    public class InkWellKeyStatusTracker : IInkWellKeyStatus, ICloneable
    {
        #region Member Variables

        /// <summary>
        /// Indexed [ink well][key], both zero-based here while public methods take one-based
        /// numbers.
        /// </summary>
        private bool[][] m_barrInkKeyStatus;
        private int m_iNumberOfKeys;
        private InkWellsInterface m_inkWellsInterface;

        #endregion Member Variables

        public InkWellKeyStatusTracker(int iNumberOfKeys, InkWellsInterface inkWellsInterface)
        {
            m_iNumberOfKeys = iNumberOfKeys;
            m_inkWellsInterface = inkWellsInterface;
            InitializeArray(iNumberOfKeys);
        }

        public virtual int GetNumberOfKeys()
        {
            return m_iNumberOfKeys;
        }

        /// <summary>
        /// Sets the array for the ink keys.  It is a two dimensional array with
        /// a list of the keys for each InkWell.  I.E., to know if the 1st key
        /// on the 2nd Inkwell is disabled, get the value of the entry [1][0].
        /// </summary>
        /// <param name="barrInkKeyStatus"></param>
        /// <returns></returns>
        public virtual bool SetInkKeyStatus(bool[][] barrInkKeyStatus)
        {
            if (!ValidateArraysAreSameSize(barrInkKeyStatus))
            {
                return false;
            }

            // Copies each row too, so later changes to the caller's array do not reach this
            // tracker.
            m_barrInkKeyStatus = (bool[][]) barrInkKeyStatus.Clone();
            //Clone each element.
            for (int i = 0; i < barrInkKeyStatus.Length; i++)
            {
                m_barrInkKeyStatus[i] = (bool[]) barrInkKeyStatus[i].Clone();
            }
            return true;
        }

        /// <summary>
        /// Returns a two dimensional array with the status for the ink wells and keys.
        /// </summary>
        /// <returns></returns>
        public virtual bool[][] GetInkKeyStatus()
        {
            // Returns a deep copy so callers cannot change the stored status.
            bool[][] bRetArr = (bool[][]) m_barrInkKeyStatus.Clone();
            //Clone each element.
            for (int i = 0; i < m_barrInkKeyStatus.Length; i++)
            {
                bRetArr[i] = (bool[]) m_barrInkKeyStatus[i].Clone();
            }
            return bRetArr;
        }

        /// <summary>
        /// Useful such that the caller is not going to corrupt the data.
        /// </summary>
        /// <param name="barrNewOne"></param>
        /// <returns></returns>
        protected bool ValidateArraysAreSameSize(bool[][] barrNewOne)
        {
            // A new array is accepted only if it has the same number of ink wells and the same
            // keys per well as the current one.
            if (barrNewOne.Length != m_barrInkKeyStatus.Length)
            {
                return false;
            }
            for (int j = 0; j < barrNewOne.Length; j++)
            {
                if (barrNewOne[j].Length != m_barrInkKeyStatus[j].Length)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Initialize the array and make the keys enabled for the InkWell keys.
        /// </summary>
        /// <param name="iNumberOfKeys"></param>
        protected virtual void InitializeArray(int iNumberOfKeys)
        {
            // Always 16 ink wells, each with every key enabled, whatever the ink well interface
            // holds.
            m_barrInkKeyStatus = new bool[16][];
            for (int i = 0; i < 16; i++)
            {
                m_barrInkKeyStatus[i] = new bool[iNumberOfKeys];
                for (int j = 0; j < iNumberOfKeys; j++)
                {
                    m_barrInkKeyStatus[i][j] = true; //Default enabled up front.
                }
            }
        }

        /// <summary>
        /// Sets the value of an inkwell in the two dimensional array.
        /// </summary>
        /// <param name="iInkWellNum"></param>
        /// <param name="iKey"></param>
        /// <param name="bEnabled"></param>
        private void SetEnabled(int iInkWellNum, int iKey, bool bEnabled)
        {
            // Ink well and key numbers are one-based; 0 or out-of-range numbers throw.
            int iInkIndex = iInkWellNum - 1;
            int iKeyIndex = iKey - 1;
            if (!ValidateInkAndKeyIndexes(iInkIndex, iKeyIndex))
            {
                throw new ArgumentException("Invalid Inkwell or Key");
            }

            m_barrInkKeyStatus[iInkIndex][iKeyIndex] = bEnabled;
        }

        public virtual void SetAllInksEnabled(int iKey, bool bEnabled)
        {
            // Ink well numbers are one-based: wells 1 to Length.
            for (int i = 1; i <= m_barrInkKeyStatus.Length; i++)
            {
                SetEnabled(i, iKey, bEnabled);
            }
        }

        /// <summary>
        /// Convenience method to see if a particular inkwell is enabled.
        /// </summary>
        /// <param name="iInkWellNum"></param>
        /// <param name="iKey"></param>
        /// <returns></returns>
        public virtual bool IsEnabled(int iInkWellNum, int iKey)
        {
            // Out-of-range numbers return false instead of throwing.
            int iInkIndex = iInkWellNum - 1;
            int iKeyIndex = iKey - 1;
            if (!ValidateInkAndKeyIndexes(iInkIndex, iKeyIndex))
            {
                return false;
            }

            return m_barrInkKeyStatus[iInkIndex][iKeyIndex];
        }

        /// <summary>
        /// Convenience method to see if a particular inkwell and key is enabled.
        /// </summary>
        public bool IsEnabled(int iKey)
        {
            int iKeyIndex = iKey - 1;

            // A key counts as enabled if any well has it enabled and holds an ink; inks must have
            // at least as many entries as wells reached here.
            Ink[] inks = m_inkWellsInterface.GetAllInks();
            for (int i = 0; i < m_barrInkKeyStatus.Length; i++)
            {
                if (ValidateInkAndKeyIndexes(i, iKeyIndex))
                {
                    if (m_barrInkKeyStatus[i][iKeyIndex])
                    {
                        if (inks[i] != null)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Validates the ink and key indexes.
        /// </summary>
        /// <param name="iInkWellIndex"></param>
        /// <param name="iKeyIndex"></param>
        /// <returns></returns>
        private bool ValidateInkAndKeyIndexes(int iInkWellIndex, int iKeyIndex)
        {
            if (iInkWellIndex < 0 || iKeyIndex < 0)
            {
                return false;
            }
            // Checks the key against that well's own row length.
            if (iInkWellIndex >= m_barrInkKeyStatus.Length || iKeyIndex >= m_barrInkKeyStatus[iInkWellIndex].Length)
            {
                return false;
            }
            return true;
        }

        public virtual object Clone()
        {
            // The ink well interface is cloned too, so the copy shares no state with this tracker.
            InkWellKeyStatusTracker copy =
                new InkWellKeyStatusTracker(m_iNumberOfKeys, (InkWellsInterface) m_inkWellsInterface.Clone());
            copy.SetInkKeyStatus(GetInkKeyStatus());
            return copy;
        }
    }
}
