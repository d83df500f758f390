namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// The closed-loop program's options as the program keeps them: ProduceCLCFile from the
    /// ProduceCLCFile key of ATSII.ini's OutputFileGeneration section, CLCFile set by each write.
    /// </summary>
    public class CLCOutputOptions : ICLCOutputOptions
    {
        public const string PRODUCE_CLC_FILE = "ProduceCLCFile";
        public const string CLC_PROGRAM = "CLCProgram";

        private string m_strCLCFile;
        private bool m_bProduceCLCFile;

        public CLCOutputOptions(ATS2IniFile iniFile)
        {
            m_bProduceCLCFile = iniFile.GetBool(ATS2IniFile.Section.OUTPUT_FILE_GENERATION, PRODUCE_CLC_FILE, false);
        }

        public string CLCFile
        {
            get { return m_strCLCFile; }
            set { m_strCLCFile = value; }
        }

        public bool ProduceCLCFile
        {
            get { return m_bProduceCLCFile; }
            set { m_bProduceCLCFile = value; }
        }
    }
}
