namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// Holds the paper information once it has been measured or given, and the paper's measured
    /// reflectances.
    /// </summary>
    public class CapricornPaperInfoHolder : ICapricornPaperInfoContainer
    {
        private TCapricornPaperInfo m_paperInfo;
        /// <summary>
        /// The struct cannot be null, so this flag alone tells whether paper information was set;
        /// once set it never goes back to false.
        /// </summary>
        private bool m_bHasPaperInfo;
        /// <summary>
        /// Null until a measurement gives reflectances; SetPaperInfo leaves it as it is.
        /// </summary>
        private double[] m_darrPaperRefls;

        public CapricornPaperInfoHolder()
        {
        }

        public CapricornPaperInfoHolder(TCapricornPaperInfo paperInfo)
        {
            SetPaperInfo(paperInfo);
        }

        public TCapricornPaperInfo PaperInfo
        {
            get { return m_paperInfo; }
        }

        public bool HasPaperInfo()
        {
            return m_bHasPaperInfo;
        }

        public void SetPaperInfo(TCapricornPaperInfo paperInfo)
        {
            m_paperInfo = paperInfo;
            m_bHasPaperInfo = true;
        }

        public double[] PaperRefls
        {
            get { return m_darrPaperRefls; }
        }

        public bool IsCapricornPaperInfoAvailable()
        {
            return HasPaperInfo();
        }

        public TCapricornPaperInfo GetCapricornPaperInfo()
        {
            return PaperInfo;
        }

        public void SetCapricornPaperInfo(TCapricornPaperInfo paperInfo)
        {
            SetPaperInfo(paperInfo);
        }

        public void SetPaperReflsFromPaperMeasurement(double[] paperRefls)
        {
            m_darrPaperRefls = paperRefls;
        }

        /// <summary>
        /// Only the paper information and whether it is set count; the reflectances do not. Two
        /// holders without paper information are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            CapricornPaperInfoHolder other = obj as CapricornPaperInfoHolder;
            if (other == null || m_bHasPaperInfo != other.m_bHasPaperInfo)
            {
                return false;
            }
            return !m_bHasPaperInfo || m_paperInfo.Equals(other.m_paperInfo);
        }

        public override int GetHashCode()
        {
            // Matches Equals: every holder without paper information hashes to 0.
            return m_bHasPaperInfo ? m_paperInfo.GetHashCode() : 0;
        }
    }
}
