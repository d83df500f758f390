// Stand-in for the maker's library namespace AlraLio.FileIOUtility, which the files import without using a type
// from it.
namespace AlraLio.FileIOUtility
{
}
