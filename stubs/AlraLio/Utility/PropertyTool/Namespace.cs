// Stand-in for the maker's utility library AlraLio.Utility.PropertyTool, which can't be had;
// written from this project's calls.
namespace AlraLio.Utility.PropertyTool
{
    // The project imports this namespace but uses none of its types.
}
