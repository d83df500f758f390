namespace ATSIICore
{
    /// <summary>
    /// The settings of ATSII.ini; ATS2IniFile reads and writes them. Nothing is called through
    /// this interface itself.
    /// </summary>
    public interface IATS2IniFile
    {
    }
}
