using System;

namespace ColorBar
{
    /// <summary>
    /// What a patch prints: its type, up to three ink wells (1-based, relative to the first ink
    /// well of the sheet side) and their tint percentages; -1 marks an unused position. Two
    /// patches with equal signatures share one target colour.
    /// </summary>
    [Serializable]
    public struct TPatchSignature
    {
        private EPatchType m_ePatchType;
        private int m_iInkWell1;
        private int m_iInkWell2;
        private int m_iInkWell3;
        private int m_iTintPercent1;
        private int m_iTintPercent2;
        private int m_iTintPercent3;

        /// <summary>
        /// A signature of the given type with no ink wells and no tints.
        /// </summary>
        public TPatchSignature(EPatchType ePatchType)
            : this(ePatchType, -1, -1, -1, -1, -1, -1)
        {
        }

        public TPatchSignature(EPatchType ePatchType, int iInkWell1, int iInkWell2, int iInkWell3,
            int iTintPercent1, int iTintPercent2, int iTintPercent3)
        {
            m_ePatchType = ePatchType;
            m_iInkWell1 = iInkWell1;
            m_iInkWell2 = iInkWell2;
            m_iInkWell3 = iInkWell3;
            m_iTintPercent1 = iTintPercent1;
            m_iTintPercent2 = iTintPercent2;
            m_iTintPercent3 = iTintPercent3;
        }

        public EPatchType PatchType
        {
            get { return m_ePatchType; }
        }

        public int IInkWell1
        {
            get { return m_iInkWell1; }
        }

        public int IInkWell2
        {
            get { return m_iInkWell2; }
        }

        public int IInkWell3
        {
            get { return m_iInkWell3; }
        }

        public int ITintPercent1
        {
            get { return m_iTintPercent1; }
            set { m_iTintPercent1 = value; }
        }

        public int ITintPercent2
        {
            get { return m_iTintPercent2; }
        }

        public int ITintPercent3
        {
            get { return m_iTintPercent3; }
        }

        public override string ToString()
        {
            return String.Format("{0} [{1},{2},{3}] [{4},{5},{6}]", m_ePatchType, m_iInkWell1, m_iInkWell2,
                m_iInkWell3, m_iTintPercent1, m_iTintPercent2, m_iTintPercent3);
        }
    }
}
