namespace ATSIICore
{
    /// <summary>
    /// The application options that the FileWriterCLF fixture gives its colour bars: those of
    /// TestableApplicationOptions, unchanged.
    /// </summary>
    public class ApplicationOptionsMock : TestableApplicationOptions
    {
    }
}
