// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
namespace AlraLio.Utility
{
    /// <summary>
    /// Raises a GenericEventHandler event when it has listeners.
    /// </summary>
    public static class GenericEventHandlerHelper
    {
        public static void FireEvent(GenericEventHandler handler)
        {
            if (handler != null)
            {
                handler();
            }
        }
    }
}
