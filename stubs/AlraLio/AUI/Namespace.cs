// Stand-in for the maker's library namespace AlraLio.AUI, which can't be had: only the namespace,
// which Handheld/IHandheldDevice.cs and Handheld/IHandheldDeviceManager.cs import and use nothing of.
namespace AlraLio.AUI
{
}
