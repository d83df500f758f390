namespace ATSIICore.OutputGenerator
{
	/// <summary>
	/// This class is needed to wire up a CLFFileWriter.  It allows the WorkflowItemOutput
	/// to be created before the CLFFileWriter.
	/// </summary>
    public class CLFFileWriterContainer
    {
        private ICLFFileWriter m_fileWriter;

        public CLFFileWriterContainer()
        {
        }
        public void Reset(ICLFFileWriter writer)
        {
            m_fileWriter = writer;
        }
        /// <summary>
        /// Does nothing until Reset has supplied a writer, so calls made before wiring are silently
        /// dropped.
        /// </summary>
        public virtual void WriteCLFFile(bool bProcessBackSide)
        {
            if (m_fileWriter != null)
            {
                m_fileWriter.WriteCLFFile(bProcessBackSide);
            }
        }

        /// <summary>
        /// Likewise a no-op while no writer is set; passing null to Reset returns the container to
        /// that state.
        /// </summary>
        public virtual void WriteCLFFileIfEnabled(bool launchCLCProcess, bool writeBothPerfectingSides)
        {
            if (m_fileWriter != null)
            {
                m_fileWriter.WriteCLFFileIfEnabled(launchCLCProcess, writeBothPerfectingSides);
            }
        }
    }
}
