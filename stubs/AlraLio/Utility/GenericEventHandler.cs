// Stand-in for the maker's utility library AlraLio.Utility, which can't be had: the parameterless
// event type that this project's events and the INI files' IniLibraryLoaded use.
namespace AlraLio.Utility
{
    /// <summary>
    /// An event with no arguments.
    /// </summary>
    public delegate void GenericEventHandler();
}
