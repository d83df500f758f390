namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Writes the CLF file of the current job (FileWriterVisitor), reached through
    /// CLFFileWriterContainer.
    /// </summary>
    public interface ICLFFileWriter
    {
        void WriteCLFFile(bool bProcessBackSide);
        void WriteCLFFileIfEnabled(bool launchCLCProcess, bool writeBothPerfectingSides);
    }
}
