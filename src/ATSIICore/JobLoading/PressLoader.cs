using PressInterface;
using PressLibrary.Data;

namespace ATSIICore.JobLoading
{
    /// <summary>
    /// Loads the press a job prints on from a press data source.
    /// </summary>
    public class PressLoader
    {
        private readonly PressDataSource m_pressDataSource;

        /// <summary>
        /// For subclasses that load the press their own way.
        /// </summary>
        protected PressLoader()
        {
        }

        public PressLoader(PressDataSource pressDataSource)
        {
            m_pressDataSource = pressDataSource;
        }

        public virtual Press LoadPress(string strPressName)
        {
            return m_pressDataSource.LoadPress(strPressName);
        }
    }
}
