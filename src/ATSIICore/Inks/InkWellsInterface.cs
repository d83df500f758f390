using System;
using System.Linq;

namespace ATSIICore.Inks
{
    /// <summary>
    /// The ink wells of one sheet side. Wells are addressed by their location on the press
    /// (1-based); the side's wells start at StartLocation and NumberOfInkWellUsed of them are in
    /// use. A side has room for 16 wells, which is what GetAllInks and the make-OK statuses
    /// cover, position 0 being the well at StartLocation; a location outside them holds no ink.
    /// </summary>
    [Serializable]
    public class InkWellsInterface : ICloneable
    {
        private const int MAX_INK_WELLS = 16;

        private int m_iStartLocation;
        private int m_iNumberOfInkWellUsed;
        private Ink[] m_inks;
        private bool[] m_barrSelectedForMakeOK;

        /// <summary>
        /// Sixteen wells from location 1.
        /// </summary>
        public InkWellsInterface()
            : this(1, MAX_INK_WELLS)
        {
        }

        public InkWellsInterface(int iStartLocation, int iNumberOfInkWellUsed)
        {
            m_iStartLocation = iStartLocation;
            m_iNumberOfInkWellUsed = iNumberOfInkWellUsed;
            m_inks = new Ink[Math.Max(MAX_INK_WELLS, iNumberOfInkWellUsed)];
            m_barrSelectedForMakeOK = new bool[m_inks.Length];
        }

        public int StartLocation
        {
            get { return m_iStartLocation; }
        }

        public int NumberOfInkWellUsed
        {
            get { return m_iNumberOfInkWellUsed; }
        }

        private int ToIndex(int iLocation)
        {
            return iLocation - m_iStartLocation;
        }

        private bool IsValidIndex(int iIndex)
        {
            return iIndex >= 0 && iIndex < m_inks.Length;
        }

        /// <summary>
        /// Puts the ink (null empties the well) into the well at the location.
        /// </summary>
        public void FillInk(Ink ink, int iLocation)
        {
            int iIndex = ToIndex(iLocation);
            if (!IsValidIndex(iIndex))
            {
                throw new ArgumentOutOfRangeException("iLocation", String.Format(
                    ResourceBundleATSIICore.GetResourceBundle().GetString("Inkwell out of range [{0}]"), iLocation));
            }
            m_inks[iIndex] = ink;
        }

        /// <summary>
        /// The ink in the well at the location, or null.
        /// </summary>
        public Ink GetInk(int iLocation)
        {
            int iIndex = ToIndex(iLocation);
            return IsValidIndex(iIndex) ? m_inks[iIndex] : null;
        }

        /// <summary>
        /// One entry a well, empty wells null.
        /// </summary>
        public Ink[] GetAllInks()
        {
            return (Ink[])m_inks.Clone();
        }

        public Ink[] GetAllUsedInks()
        {
            return m_inks.Where(ink => ink != null).ToArray();
        }

        /// <summary>
        /// A well is on when it is one of the side's wells in use.
        /// </summary>
        public bool IsTurnOn(int iLocation)
        {
            int iIndex = ToIndex(iLocation);
            return iIndex >= 0 && iIndex < m_iNumberOfInkWellUsed;
        }

        public void SetSelectedForMakeOK(bool bSelected)
        {
            for (int i = 0; i < m_barrSelectedForMakeOK.Length; i++)
            {
                m_barrSelectedForMakeOK[i] = bSelected;
            }
        }

        /// <summary>
        /// One status a well from StartLocation on; wells past the array keep theirs.
        /// </summary>
        public void SetSelectedForMakeOK(bool[] barrSelected)
        {
            Array.Copy(barrSelected, m_barrSelectedForMakeOK, Math.Min(barrSelected.Length, m_barrSelectedForMakeOK.Length));
        }

        public bool[] GetSelectedMakeOKInkStatuses()
        {
            return (bool[])m_barrSelectedForMakeOK.Clone();
        }

        public object Clone()
        {
            InkWellsInterface copy = (InkWellsInterface)MemberwiseClone();
            copy.m_inks = (Ink[])m_inks.Clone();
            copy.m_barrSelectedForMakeOK = (bool[])m_barrSelectedForMakeOK.Clone();
            return copy;
        }
    }
}
