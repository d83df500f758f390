namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Writes the TVF file of one side of the current job.
    /// </summary>
    public interface ITVFFileWriter
    {
        bool WriteTVFFile(EValueFileFormat valueFileFormat, bool bIsFront);
    }
}
