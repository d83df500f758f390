namespace ATSIICore
{
    /// <summary>
    /// Describes a custom process that starts a separate executable.
    /// </summary>
    public class CustomProcess
    {
        /// <summary>
        /// These are plain public fields, set only by the constructor and never checked.
        /// </summary>
        public string ApplicationSpec;
        public string StartInPath;

        public CustomProcess(string applicationSpec, string startInPath)
        {
            ApplicationSpec = applicationSpec;
            StartInPath = startInPath;
        }
    }
}
