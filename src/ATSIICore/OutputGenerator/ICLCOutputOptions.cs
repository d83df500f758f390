namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// The closed-loop program's options: the CLF file it reads and whether it is started after
    /// the file is written.
    /// </summary>
    public interface ICLCOutputOptions
    {
        string CLCFile { get; set; }
        bool ProduceCLCFile { get; set; }
    }
}
