// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
namespace AlraLio.Utility
{
    /// <summary>
    /// Raises a GenericEventWithBoolHandler event when it has listeners.
    /// </summary>
    public static class GenericEventWithBoolHandlerHelper
    {
        public static void FireEvent(GenericEventWithBoolHandler handler, bool value)
        {
            if (handler != null)
            {
                handler(value);
            }
        }
    }
}
