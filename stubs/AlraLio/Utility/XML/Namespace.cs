// Stand-in for the maker's library namespace AlraLio.Utility.XML, which the files import without using a type
// from it.
namespace AlraLio.Utility.XML
{
}
