// Stand-in for the maker's UI library AlraLio.UI, which can't be had; written from this project's
// calls.
namespace AlraLio.UI.IOComponents.Events
{
    // The project imports this namespace but uses none of its types.
}
