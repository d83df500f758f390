// Stand-in for IAbout of the maker's library AlraLio.Utility.Application, which can't be had;
// written from this project's calls.
namespace AlraLio.Utility.Application
{
    /// <summary>
    /// The About view, which CopyriteController tells whether to show the maker's copyright.
    /// </summary>
    public interface IAbout
    {
        void ShowCopyright(bool show);
    }
}
