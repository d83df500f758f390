// Stand-in for the maker's help library AlraLio.Help, which can't be had; written from this project's
// calls.
namespace AlraLio.Help
{
    /// <summary>
    /// Raised when the user asks for help on a dialog.
    /// </summary>
    public delegate void OnHelpEvent();
}
