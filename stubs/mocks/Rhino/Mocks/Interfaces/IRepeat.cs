// Stand-in for Rhino.Mocks 3.x (not served by any registry): how often a recorded call is expected.
namespace Rhino.Mocks.Interfaces
{
    /// <summary>
    /// Sets how many times a recorded call is expected.
    /// </summary>
    public interface IRepeat<T>
    {
        /// <summary>
        /// Any number of times, none included.
        /// </summary>
        IMethodOptions<T> Any();
    }
}
