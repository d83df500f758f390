// Stand-in for the maker's help library AlraLio.Help.UI, which can't be had; written from this
// project's calls.
namespace AlraLio.Help.UI
{
    /// <summary>
    /// Shows help for a window; the project only hands it on to the connection controller.
    /// </summary>
    public class HelpShower
    {
    }
}
