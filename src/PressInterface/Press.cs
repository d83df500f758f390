using System;

namespace PressInterface
{
    /// <summary>
    /// A printing press: its name, type, ink zones and printing units. A press that prints both
    /// sides of the sheet is a PressSuperPerfected.
    /// </summary>
    [Serializable]
    public class Press : IPress
    {
        /// <summary>
        /// PressID reads -1 until it is assigned; neither constructor sets it.
        /// </summary>
        private int m_iPressID = -1;
        private string m_strName;
        private string m_strComments;
        private EPressType m_ePressType;
        private int m_iZoneCount;
        private double m_dZoneWidth;
        private double m_dAlleyZoneWidth;
        private int m_iInkUnits;
        private bool m_bTopZoneAscending;

        /// <summary>
        /// For mocks.
        /// </summary>
        protected Press()
        {
        }

        /// <summary>
        /// The argument order differs from the field order: ink units come before the widths, and
        /// zone count after them. Nothing here checks ranges, so zero or negative counts and widths
        /// are kept as given.
        /// </summary>
        public Press(string strName, string strComments, EPressType ePressType, int iInkUnits, double dZoneWidth,
            double dAlleyZoneWidth, int iZoneCount, bool bTopZoneAscending)
        {
            m_strName = strName;
            m_strComments = strComments;
            m_ePressType = ePressType;
            m_iZoneCount = iZoneCount;
            m_dZoneWidth = dZoneWidth;
            m_dAlleyZoneWidth = dAlleyZoneWidth;
            m_iInkUnits = iInkUnits;
            m_bTopZoneAscending = bTopZoneAscending;
        }

        public virtual int PressID
        {
            get { return m_iPressID; }
            set { m_iPressID = value; }
        }

        public virtual string GetPressName()
        {
            return m_strName;
        }

        public virtual void SetPressName(string strPressName)
        {
            m_strName = strPressName;
        }

        public virtual EPressType GetPressType()
        {
            return m_ePressType;
        }

        public virtual string GetPressComments()
        {
            return m_strComments;
        }

        public virtual void SetPressComments(string strComments)
        {
            m_strComments = strComments;
        }

        public virtual int GetInkUnits()
        {
            return m_iInkUnits;
        }

        public virtual void SetInkUnits(int iNumberOfUnits)
        {
            m_iInkUnits = iNumberOfUnits;
        }

        public virtual bool UseTopZoneAscending()
        {
            return m_bTopZoneAscending;
        }

        public virtual void SetTopZoneAscending(bool ascending)
        {
            m_bTopZoneAscending = ascending;
        }

        public virtual double ZoneWidth
        {
            get { return m_dZoneWidth; }
            set { m_dZoneWidth = value; }
        }

        public virtual double AlleyZoneWidth
        {
            get { return m_dAlleyZoneWidth; }
            set { m_dAlleyZoneWidth = value; }
        }

        /// <summary>
        /// The width all ink zones cover.
        /// </summary>
        public virtual double PressSize
        {
            // The alley zone width is not counted: 32 zones of 30.0 give 960.0 whatever
            // AlleyZoneWidth is, and a zone count of 0 gives 0.
            get { return m_iZoneCount * m_dZoneWidth; }
        }

        public virtual int ZoneCount
        {
            get { return m_iZoneCount; }
            set { m_iZoneCount = value; }
        }
    }
}
