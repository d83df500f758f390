// Stand-in for the maker's colour library: only the namespace AlraLio.ColorEnumerations.Conversions, which
// the files import without using a type from it.
namespace AlraLio.ColorEnumerations.Conversions
{
}
