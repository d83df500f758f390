// Stand-in for the maker's instrument library AlraLio.XdsIII, which can't be had: only the
// namespace, which PressInterface/IPress.cs imports. The types come with the handheld devices.
namespace AlraLio.XdsIII
{
}
