// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
namespace AlraLio.Utility
{
    /// <summary>
    /// An event with no arguments.
    /// </summary>
    public delegate void GenericEventHandler();
}
