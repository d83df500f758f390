namespace ATSIICore
{
    /// <summary>
    /// The application options as an object, so a class given one can be tested with another.
    /// </summary>
    public class TestableApplicationOptions
    {
        public virtual bool IsCapricorn
        {
            get { return ApplicationOptions.IsCapricorn(); }
        }
    }
}
