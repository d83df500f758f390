// Stand-in for the maker's library namespace AlraLio.Utility.QD, which the files import without using a type
// from it.
namespace AlraLio.Utility.QD
{
}
