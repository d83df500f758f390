// Stand-in for ApplicationLevel of the maker's library AlraLio.Utility.Application, which can't be
// had; written from this project's calls.
namespace AlraLio.Utility.Application
{
    /// <summary>
    /// A source of the installation's application level, handed to the licence utility
    /// (AUIUtility); ATSIICore.BelreroApplicationLevel is the program's.
    /// </summary>
    public abstract class ApplicationLevel
    {
    }
}
