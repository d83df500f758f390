using System;

namespace ATSIICore.Profiling
{
    /// <summary>
    /// The profiling target a project names, by its ID in the profiling target library.
    /// </summary>
    [Serializable]
    public class ProfilingTargetItem
    {
        private int m_iID;

        public ProfilingTargetItem(int iID)
        {
            m_iID = iID;
        }

        public int ID
        {
            get { return m_iID; }
        }
    }
}
