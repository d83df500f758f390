using System;

namespace ColorBar
{
    /// <summary>
    /// One patch of a colour bar definition: its type, the ink wells it prints (1-based, -1 when
    /// unused) with their tints, its size and its number in the bar. Made through the Create*
    /// factories, one for each patch type.
    /// </summary>
    [Serializable]
    public class Patch
    {
        private EPatchType m_eType;
        private int[] m_iarrInkWells;
        private int[] m_iarrTints;
        private double m_dWidth;
        private double m_dHeight;
        private bool m_bEnabled;
        private int m_iPatchNumber;

        protected Patch(EPatchType eType, int iInkWell1, int iInkWell2, int iInkWell3,
            int iTint1, int iTint2, int iTint3, double dWidth, double dHeight, bool bEnabled, int iPatchNumber)
        {
            m_eType = eType;
            m_iarrInkWells = new int[] { iInkWell1, iInkWell2, iInkWell3 };
            m_iarrTints = new int[] { iTint1, iTint2, iTint3 };
            m_dWidth = dWidth;
            m_dHeight = dHeight;
            m_bEnabled = bEnabled;
            m_iPatchNumber = iPatchNumber;
        }

        public static Patch CreatePatch(EPatchType eType, int iInkWell1, int iInkWell2, int iInkWell3,
            int iTint1, int iTint2, int iTint3, double dWidth, double dHeight, bool bEnabled, int iPatchNumber)
        {
            return new Patch(eType, iInkWell1, iInkWell2, iInkWell3, iTint1, iTint2, iTint3,
                dWidth, dHeight, bEnabled, iPatchNumber);
        }

        /// <summary>
        /// A solid prints its one ink at full coverage.
        /// </summary>
        public static Patch CreateSolid(int iInkWell, double dWidth, double dHeight, bool bEnabled, int iPatchNumber)
        {
            return CreatePatch(EPatchType.SOLID, iInkWell, -1, -1, 100, -1, -1, dWidth, dHeight, bEnabled, iPatchNumber);
        }

        public static Patch CreateTint(int iInkWell, int iTint, int iWidth, int iHeight, bool bEnabled, int iPatchNumber)
        {
            return CreatePatch(EPatchType.TINT, iInkWell, -1, -1, iTint, -1, -1, iWidth, iHeight, bEnabled, iPatchNumber);
        }

        public static Patch CreateOverPrint(int iInkWell1, int iInkWell2, int iWidth, int iHeight, bool bEnabled, int iPatchNumber)
        {
            return CreatePatch(EPatchType.OVERPRINT, iInkWell1, iInkWell2, -1, -1, -1, -1, iWidth, iHeight, bEnabled, iPatchNumber);
        }

        public static Patch CreateGraySolid(int iInkWell1, int iInkWell2, int iInkWell3, double dWidth, double dHeight,
            bool bEnabled, int iPatchNumber)
        {
            return CreatePatch(EPatchType.GRAYSOLID, iInkWell1, iInkWell2, iInkWell3, -1, -1, -1, dWidth, dHeight,
                bEnabled, iPatchNumber);
        }

        public static Patch CreateGrayTint(int iInkWell1, int iInkWell2, int iInkWell3, int iTint1, int iTint2, int iTint3,
            int iWidth, int iHeight, bool bEnabled, int iPatchNumber)
        {
            return CreatePatch(EPatchType.GRAYTINT, iInkWell1, iInkWell2, iInkWell3, iTint1, iTint2, iTint3, iWidth, iHeight,
                bEnabled, iPatchNumber);
        }

        public static Patch CreatePaper(double dWidth, double dHeight, bool bEnabled, int iPatchNumber)
        {
            return CreatePatch(EPatchType.PAPER, -1, -1, -1, -1, -1, -1, dWidth, dHeight, bEnabled, iPatchNumber);
        }

        /// <summary>
        /// A place in the bar that is printed with nothing to measure.
        /// </summary>
        public static Patch CreateNotUsed(int iWidth, int iHeight, int iPatchNumber)
        {
            return CreatePatch(EPatchType.NOT_USED, -1, -1, -1, -1, -1, -1, iWidth, iHeight, false, iPatchNumber);
        }

        public EPatchType Type
        {
            get { return m_eType; }
        }

        public double Width
        {
            get { return m_dWidth; }
            set { m_dWidth = value; }
        }

        public double Height
        {
            get { return m_dHeight; }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
        }

        public int PatchNumber
        {
            get { return m_iPatchNumber; }
            set { m_iPatchNumber = value; }
        }

        /// <summary>
        /// The ink well at position 0, 1 or 2; -1 when that position prints no ink.
        /// </summary>
        public int GetInkWell(int iPosition)
        {
            return m_iarrInkWells[iPosition];
        }

        public void SetInkWell(int iPosition, int iInkWell)
        {
            m_iarrInkWells[iPosition] = iInkWell;
        }

        /// <summary>
        /// The ink wells this patch prints, without the unused positions.
        /// </summary>
        public int[] GetInkWells()
        {
            return Array.FindAll(m_iarrInkWells, delegate(int iWell) { return iWell > 0; });
        }

        public TPatchSignature GetTPatchSignature()
        {
            return new TPatchSignature(m_eType, m_iarrInkWells[0], m_iarrInkWells[1], m_iarrInkWells[2],
                m_iarrTints[0], m_iarrTints[1], m_iarrTints[2]);
        }

        /// <summary>
        /// A copy with the same attributes at another width and number.
        /// </summary>
        public Patch Copy(double dWidth, int iPatchNumber)
        {
            return new Patch(m_eType, m_iarrInkWells[0], m_iarrInkWells[1], m_iarrInkWells[2],
                m_iarrTints[0], m_iarrTints[1], m_iarrTints[2], dWidth, m_dHeight, m_bEnabled, iPatchNumber);
        }
    }
}
