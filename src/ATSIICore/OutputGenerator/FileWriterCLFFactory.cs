namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Creates the CLF writer for each write.
    /// </summary>
    public class FileWriterCLFFactory
    {
        public virtual IFileWriterCLF CreateFileWriterCLF(FileWriterCLFUtility fileWriterCLFUtility)
        {
            return new FileWriterCLF(fileWriterCLFUtility);
        }
    }
}
